-- Schema of SqlPersistentQueueDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCRequestQueue', N'U') IS NULL
CREATE TABLE [dbo].[BCRequestQueue] (
  [RequestID] uniqueidentifier NULL,
  [RequestedAt] datetime NULL,
  [TaskCode] nvarchar(255) NULL,
  [JobInputCode] nvarchar(255) NULL,
  [StartedAt] datetime NULL,
  [CompletedAt] datetime NULL,
  [PercentCompleted] int NULL,
  [ItemState] nvarchar(255) NULL,
  [InputData] varbinary(max) NULL,
  [OutputData] varbinary(max) NULL,
  [Description] nvarchar(2000) NULL,
  [InitiatedBy] nvarchar(255) NULL,
  [InitiatedFrom] nvarchar(255) NULL,
  [Notes] nvarchar(max) NULL,
  [ItemsCount] int NULL,
  [PassedCount] int NULL,
  [FailedCount] int NULL,
  [LastUpdateAt] datetime NULL,
  [WorkerProcessID] nvarchar(255) NULL
)
GO
IF OBJECT_ID(N'dbo.BCExecutionLog', N'U') IS NULL
CREATE TABLE [dbo].[BCExecutionLog] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [RequestID] uniqueidentifier NULL,
  [ItemID] nvarchar(255) NULL,
  [LogTime] datetime NULL,
  [ItemState] nvarchar(255) NULL,
  [Message] nvarchar(max) NULL,
  [ContextData] nvarchar(max) NULL,
  [LocalizedMessage] nvarchar(max) NULL,
  [ItemDetails] nvarchar(2000) NULL,
  [ExceptionMessage] nvarchar(max) NULL,
  [ExceptionType] nvarchar(255) NULL,
  [STATUS] nvarchar(255) NULL
)
GO
IF OBJECT_ID(N'dbo.BCPerformanceMeasure', N'U') IS NULL
CREATE TABLE [dbo].[BCPerformanceMeasure] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [RequestID] uniqueidentifier NULL,
  [ModuleName] nvarchar(255) NULL,
  [ThreadID] nvarchar(255) NULL,
  [ElapsedMs] bigint NULL,
  [LogTime] datetime NULL
)
GO
