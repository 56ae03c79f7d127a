-- Schema of SqlImportPackageDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCPackage', N'U') IS NULL
CREATE TABLE [dbo].[BCPackage] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(2000) NULL,
  [CreatedByUserID] int NULL,
  [Status] nvarchar(255) NULL,
  [StatusMessage] nvarchar(2000) NULL,
  [ExecutionID] nvarchar(255) NULL,
  [ReceivedDate] datetime NULL,
  [LastScannedDate] datetime NULL,
  [ProfileID] int NULL,
  [InputFilePath] nvarchar(2000) NULL,
  [InputFile] varbinary(max) NULL,
  [ContentSourceAddress] nvarchar(2000) NULL,
  [UIUnattendedYN] bit NULL,
  [AutoImportYN] bit NULL,
  [ProjectID] nvarchar(255) NULL
)
GO
