-- Schema of SqlImportProfileDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.QualeRexProfile', N'U') IS NULL
CREATE TABLE [dbo].[QualeRexProfile] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(2000) NULL,
  [RepositoryID] int NULL,
  [Meridian360Name] nvarchar(255) NULL,
  [ContentSourceAddress] nvarchar(2000) NULL,
  [ContentSourceUserName] nvarchar(255) NULL,
  [ContentSourceUserPassword] nvarchar(2000) NULL,
  [TargetRootFolder] nvarchar(2000) NULL,
  [AlternativeFolder] nvarchar(2000) NULL,
  [DefaultDocumentType] nvarchar(255) NULL,
  [DefaultReferenceType] nvarchar(255) NULL,
  [DocumentExistOption] nvarchar(255) NULL,
  [MatchInOption] nvarchar(255) NULL,
  [NoContentOption] nvarchar(255) NULL,
  [ImportTitleBlocks] bit NULL,
  [UpdateThumbnail] bit NULL,
  [ResolveReferences] bit NULL,
  [KeyMappingJSON] nvarchar(max) NULL,
  [TemplateName] nvarchar(255) NULL,
  [Template] varbinary(max) NULL,
  [DocSourceFieldData] nvarchar(max) NULL,
  [RefSourceFieldData] nvarchar(max) NULL,
  [DocumentTable] nvarchar(255) NULL,
  [ReferenceTable] nvarchar(255) NULL,
  [StopOnValidationError] bit NULL,
  [NotifyImportFailed] bit NULL,
  [NotificationGroup] nvarchar(255) NULL,
  [ReleaseDocByDefault] bit NULL
)
GO
