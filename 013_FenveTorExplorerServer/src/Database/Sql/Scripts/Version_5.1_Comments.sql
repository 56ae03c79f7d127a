-- Sql data model update 5.1 Comments: the tables the data access objects use, in their plainest form.
CREATE TABLE [DocumentComment] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Status] NVARCHAR(50) NULL,
  [AttachmentType] NVARCHAR(50) NULL,
  [ItemID] INT NULL,
  [RevisionID] INT NULL,
  [CreatedBy] INT NULL,
  [ModifiedBy] INT NULL,
  [CreatedAt] DATETIME NULL,
  [ModifiedAt] DATETIME NULL,
  [CommentText] NVARCHAR(MAX) NULL,
  [Content] VARBINARY(MAX) NULL,
  [DisplayName] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [ObjectTagComment] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Status] NVARCHAR(50) NULL,
  [AttachmentType] NVARCHAR(50) NULL,
  [ItemID] INT NULL,
  [RevisionID] INT NULL,
  [CreatedBy] INT NULL,
  [ModifiedBy] INT NULL,
  [CreatedAt] DATETIME NULL,
  [ModifiedAt] DATETIME NULL,
  [CommentText] NVARCHAR(MAX) NULL,
  [Content] VARBINARY(MAX) NULL,
  [DisplayName] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [DocumentAttachment] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [CommentID] INT NULL,
  [DisplayName] NVARCHAR(1000) NULL,
  [Type] NVARCHAR(50) NULL,
  [Content] VARBINARY(MAX) NULL
)
GO
CREATE TABLE [ObjectTagAttachment] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [CommentID] INT NULL,
  [DisplayName] NVARCHAR(1000) NULL,
  [Type] NVARCHAR(50) NULL,
  [Content] VARBINARY(MAX) NULL
)
GO
