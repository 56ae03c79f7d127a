-- Schema of SqlLookupListsDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCMeridianDocumentTypeProperties', N'U') IS NULL
CREATE TABLE [dbo].[BCMeridianDocumentTypeProperties] (
  [DocumentTypeInternalName] nvarchar(255) NULL,
  [PropertyInternalName] nvarchar(255) NULL,
  [PropertyDisplayName] nvarchar(255) NULL,
  [PropertyVisible] bit NULL,
  [PropertyRequired] bit NULL,
  [M360PropertyName] nvarchar(255) NULL,
  [M360PropertyId] uniqueidentifier NULL,
  [M360DocumentTypeId] uniqueidentifier NULL,
  [M360BaseDocumentTypeId] uniqueidentifier NULL
)
GO
IF OBJECT_ID(N'dbo.BCMeridianProjectTypes', N'U') IS NULL
CREATE TABLE [dbo].[BCMeridianProjectTypes] (
  [Name] nvarchar(255) NULL,
  [IsEnable] bit NULL
)
GO
