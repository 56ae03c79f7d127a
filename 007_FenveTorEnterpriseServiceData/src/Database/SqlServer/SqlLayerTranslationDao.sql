-- Schema of SqlLayerTranslationDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCLayerTranslationTables', N'U') IS NULL
CREATE TABLE [dbo].[BCLayerTranslationTables] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(255) NOT NULL UNIQUE,
  [Description] nvarchar(2000) NULL
)
GO
IF OBJECT_ID(N'dbo.BCLayerTranslationRules', N'U') IS NULL
CREATE TABLE [dbo].[BCLayerTranslationRules] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [TableID] int NOT NULL,
  [CADLayerOperator] nvarchar(50) NULL,
  [CADLayerValue] nvarchar(255) NULL,
  [CADLayerScope] nvarchar(50) NULL,
  [PDFLayerName] nvarchar(255) NULL,
  [PDFLayersGroupName] nvarchar(255) NULL,
  [PDFLayerColor] nvarchar(50) NULL,
  [Mandatory] int NOT NULL,
  [ShowByDefault] int NOT NULL,
  [PriorityOrder] int NOT NULL,
  [LineWidth] float NOT NULL
)
GO
IF OBJECT_ID(N'dbo.BCLayerTranslationRepositories', N'U') IS NULL
CREATE TABLE [dbo].[BCLayerTranslationRepositories] (
  [TableID] int NOT NULL,
  [RepositoryName] nvarchar(255) NOT NULL
)
GO
