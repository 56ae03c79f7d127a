-- Sql data model update 1.0 ProcessingList: the tables the data access objects use, in their plainest form.
CREATE TABLE [ProcessingList] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Created] DATETIME NULL,
  [Description] NVARCHAR(MAX) NULL,
  [FinalURLs] NVARCHAR(MAX) NULL,
  [JobName] NVARCHAR(1000) NULL,
  [ListNotes] NVARCHAR(MAX) NULL,
  [Manifest] VARBINARY(MAX) NULL,
  [ManifestName] NVARCHAR(1000) NULL,
  [Name] NVARCHAR(1000) NULL,
  [Options] NVARCHAR(MAX) NULL,
  [OwnerUserID] INT NULL,
  [Processed] DATETIME NULL,
  [ProjectID] INT NULL,
  [ProjectName] NVARCHAR(1000) NULL,
  [Status] NVARCHAR(50) NULL,
  [Type] NVARCHAR(50) NULL,
  [ImportSourceID] INT NULL,
  [Recipient] NVARCHAR(1000) NULL,
  [IncludeContent] BIT NULL
)
GO
CREATE TABLE [LnkProcessingListDocument] (
  [ProcessingListID] INT NULL,
  [DocumentID] INT NULL,
  [DocumentRevisionID] INT NULL,
  [Failed] BIT NULL,
  [Comment] NVARCHAR(1000) NULL,
  [Processed] BIT NULL,
  [Options] NVARCHAR(MAX) NULL,
  [Added] DATETIME NULL,
  [LastExported] DATETIME NULL
)
GO
CREATE TABLE [LnkProcessingListObjectTag] (
  [ProcessingListID] INT NULL,
  [ObjectTagID] INT NULL,
  [ObjectTagRevisionID] INT NULL,
  [Failed] BIT NULL,
  [Comment] NVARCHAR(1000) NULL,
  [Processed] BIT NULL,
  [Options] NVARCHAR(MAX) NULL,
  [Added] DATETIME NULL,
  [LastExported] DATETIME NULL
)
GO
CREATE TABLE [LnkProcessingListSecurity] (
  [GroupID] INT NULL,
  [ProcessingListID] INT NULL,
  [UserID] INT NULL
)
GO
