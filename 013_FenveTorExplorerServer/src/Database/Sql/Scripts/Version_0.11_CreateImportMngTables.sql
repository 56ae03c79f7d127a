-- Sql data model update 0.11 CreateImportMngTables: the tables the data access objects use, in their plainest form.
CREATE TABLE [ImportSource] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DETAILS] NVARCHAR(MAX) NULL,
  [NAME] NVARCHAR(1000) NULL,
  [RootFolderID] INT NULL,
  [SERVER] NVARCHAR(1000) NULL,
  [STREAMROOT] NVARCHAR(1000) NULL,
  [WebAccessID] INT NULL,
  [WebAccessRoot] NVARCHAR(1000) NULL,
  [MeridianSettings] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [ImportDocument] (
  [ID] INT NOT NULL PRIMARY KEY,
  [Flag1] BIT NULL,
  [Flag2] BIT NULL,
  [GlobalID] INT NULL,
  [Imported] DATETIME NULL
)
GO
CREATE TABLE [ImportDocumentRevision] (
  [ID] INT NOT NULL PRIMARY KEY,
  [GlobalID] INT NULL
)
GO
CREATE TABLE [ImportFolder] (
  [ID] INT NOT NULL PRIMARY KEY,
  [GlobalID] INT NULL
)
GO
CREATE TABLE [ImportObjectTag] (
  [ID] INT NOT NULL PRIMARY KEY,
  [Flag1] BIT NULL,
  [Flag2] BIT NULL,
  [GlobalID] INT NULL,
  [Imported] DATETIME NULL
)
GO
CREATE TABLE [ImportObjectTagRevision] (
  [ID] INT NOT NULL PRIMARY KEY,
  [GlobalID] INT NULL
)
GO
CREATE TABLE [ImportJob] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [JobName] NVARCHAR(1000) NULL,
  [ImportSourceID] INT NULL,
  [LastCompleted] BIGINT NULL,
  [CurrentImport] BIGINT NULL,
  [CurrentFileCount] INT NULL,
  [CurrentFilesImported] INT NULL
)
GO
