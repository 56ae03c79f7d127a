-- Schema of SqlImportProfileMappingDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.QualeRexProfileMapping', N'U') IS NULL
CREATE TABLE [dbo].[QualeRexProfileMapping] (
  [ProfileID] int NULL,
  [TargetField] nvarchar(255) NULL,
  [SourceType] nvarchar(255) NULL,
  [Source] nvarchar(2000) NULL,
  [ValidatePropertyYN] bit NULL
)
GO
