-- Schema of SqlPublishingQueueDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCPublishingQueue', N'U') IS NULL
CREATE TABLE [dbo].[BCPublishingQueue] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [JobName] nvarchar(255) NULL,
  [SourceSystemId] nvarchar(255) NULL,
  [TargetSystemId] nvarchar(255) NULL,
  [DocumentID] nvarchar(255) NULL,
  [DocumentPath] nvarchar(2000) NULL,
  [RevisionID] nvarchar(255) NULL,
  [Revision] nvarchar(255) NULL,
  [RequestUserName] nvarchar(255) NULL,
  [RequestDate] datetime NULL,
  [PublishOptions] nvarchar(2000) NULL,
  [RenderOptions] nvarchar(2000) NULL,
  [Processed] bit NULL,
  [ProcessDate] datetime NULL,
  [ProcessComments] nvarchar(2000) NULL,
  [Published] bit NULL,
  [Canceled] bit NULL,
  [CancelDate] datetime NULL,
  [CancelComments] nvarchar(2000) NULL,
  [Obsolete] bit NULL,
  [ObsoleteDate] datetime NULL,
  [ObsoleteComments] nvarchar(2000) NULL,
  [RetryDate] datetime NULL,
  [RetryCount] int NULL,
  [ProcessLog] nvarchar(max) NULL
)
GO
