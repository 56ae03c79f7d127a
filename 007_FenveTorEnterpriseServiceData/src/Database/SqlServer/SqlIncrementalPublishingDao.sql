-- Schema of SqlIncrementalPublishingDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCPublishingIncExec', N'U') IS NULL
CREATE TABLE [dbo].[BCPublishingIncExec] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [JobName] nvarchar(255) NULL,
  [SourceSystem] nvarchar(255) NULL,
  [TargetSystem] nvarchar(255) NULL,
  [JobBaseline] datetime NULL
)
GO
IF OBJECT_ID(N'dbo.BCPublishingIncItem', N'U') IS NULL
CREATE TABLE [dbo].[BCPublishingIncItem] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ExecID] int NULL,
  [ItemID] nvarchar(255) NULL,
  [ItemName] nvarchar(2000) NULL,
  [PublishOptions] nvarchar(2000) NULL,
  [RenderOptions] nvarchar(2000) NULL,
  [Prio] int NULL
)
GO
