-- Schema of SqlPublishDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCPublishJob', N'U') IS NULL
CREATE TABLE [dbo].[BCPublishJob] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(255) NULL,
  [DisplayName] nvarchar(255) NULL,
  [SourceCategory] nvarchar(255) NULL,
  [TargetCategory] nvarchar(255) NULL,
  [SourceData] nvarchar(2000) NULL,
  [TargetData] nvarchar(2000) NULL,
  [PublishData] varbinary(max) NULL,
  [Behavior] nvarchar(255) NULL,
  [IsActive] bit NULL
)
GO
IF OBJECT_ID(N'dbo.BCPublishJobDms', N'U') IS NULL
CREATE TABLE [dbo].[BCPublishJobDms] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ConfigID] int NULL,
  [IsSource] bit NULL,
  [Category] nvarchar(255) NULL,
  [Name] nvarchar(255) NULL,
  [Data1] nvarchar(2000) NULL,
  [Data2] nvarchar(2000) NULL,
  [Data3] nvarchar(2000) NULL,
  [Data4] nvarchar(2000) NULL,
  [Data5] nvarchar(2000) NULL,
  [Data6] nvarchar(2000) NULL
)
GO
IF OBJECT_ID(N'dbo.BCPublishRenderLink', N'U') IS NULL
CREATE TABLE [dbo].[BCPublishRenderLink] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ConfigID] int NULL,
  [RenderEngineID] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCPostRenditionConfig', N'U') IS NULL
CREATE TABLE [dbo].[BCPostRenditionConfig] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ConfigID] int NULL,
  [Data] varbinary(max) NULL
)
GO
IF OBJECT_ID(N'dbo.BCMetadataMap', N'U') IS NULL
CREATE TABLE [dbo].[BCMetadataMap] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ConfigID] int NULL,
  [IsActive] bit NULL,
  [MetadataCategory] nvarchar(255) NULL,
  [HasExpression] bit NULL,
  [SourceName] nvarchar(255) NULL,
  [SourceDisplayName] nvarchar(255) NULL,
  [SourceGroupName] nvarchar(255) NULL,
  [SourceGroupDisplayName] nvarchar(255) NULL,
  [TargetName] nvarchar(255) NULL,
  [TargetDisplayName] nvarchar(255) NULL,
  [TargetGroupName] nvarchar(255) NULL,
  [TargetGroupDisplayName] nvarchar(255) NULL,
  [CUSTOMEXPRESSION] nvarchar(2000) NULL,
  [SEPARATOR] nvarchar(255) NULL
)
GO
