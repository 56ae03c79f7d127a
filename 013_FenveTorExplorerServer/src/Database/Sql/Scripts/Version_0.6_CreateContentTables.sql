-- Sql data model update 0.6 CreateContentTables: the tables the data access objects use, in their plainest form.
CREATE TABLE [DocumentRevisionContent] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ContentType] INT NULL,
  [DATA] VARBINARY(MAX) NULL,
  [FSData] VARBINARY(MAX) NULL,
  [Filename] NVARCHAR(1000) NULL,
  [HASH] BIT NULL,
  [LocationName] NVARCHAR(1000) NULL,
  [SIZE] BIGINT NULL,
  [StreamPath] NVARCHAR(1000) NULL,
  [CreationDate] DATETIME NULL,
  [CreatedByUserID] INT NULL,
  [ModificationDate] DATETIME NULL,
  [ModifiedByUserID] INT NULL
)
GO
CREATE TABLE [DocumentRevisionContentData] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DATA] VARBINARY(MAX) NULL,
  [DOCUMENTREVISIONCONTENTDATATYPE] INT NULL,
  [DocumentRevisionContentID] INT NULL,
  [Hash] BIT NULL,
  [LocationName] NVARCHAR(1000) NULL,
  [StreamPath] NVARCHAR(1000) NULL,
  [Size] BIGINT NULL
)
GO
CREATE TABLE [DocumentRevisionContentIndex] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Data] NVARCHAR(MAX) NULL,
  [DocumentRevisionContentID] INT NULL
)
GO
