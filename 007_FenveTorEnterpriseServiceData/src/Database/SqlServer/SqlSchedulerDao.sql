-- Schema of SqlSchedulerDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCSchedule', N'U') IS NULL
CREATE TABLE [dbo].[BCSchedule] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [UniqueID] nvarchar(255) NULL,
  [Modified] datetime NULL,
  [TaskType] nvarchar(255) NULL,
  [TaskName] nvarchar(255) NULL,
  [ExecMode] nvarchar(255) NULL,
  [SourceCategory] nvarchar(255) NULL,
  [SourceName] nvarchar(255) NULL,
  [SourceData1] nvarchar(2000) NULL,
  [SourceData2] nvarchar(2000) NULL,
  [SourceData3] nvarchar(2000) NULL,
  [SourceData4] nvarchar(2000) NULL,
  [TargetCategory] nvarchar(255) NULL,
  [TargetName] nvarchar(255) NULL,
  [TargetData1] nvarchar(2000) NULL,
  [TargetData2] nvarchar(2000) NULL,
  [TargetData3] nvarchar(2000) NULL,
  [TargetData4] nvarchar(2000) NULL,
  [DATA] varbinary(max) NULL
)
GO
