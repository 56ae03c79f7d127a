-- Schema of SqlAlertDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCAlert', N'U') IS NULL
CREATE TABLE [dbo].[BCAlert] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Type] nvarchar(255) NULL,
  [CreationDate] datetime NULL
)
GO
IF OBJECT_ID(N'dbo.BCAlertAudience', N'U') IS NULL
CREATE TABLE [dbo].[BCAlertAudience] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AlertID] int NULL,
  [BCUserID] int NULL,
  [Role] nvarchar(255) NULL,
  [Seen] bit NULL,
  [Notified] bit NULL
)
GO
IF OBJECT_ID(N'dbo.BCAlertAttachments', N'U') IS NULL
CREATE TABLE [dbo].[BCAlertAttachments] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AlertID] int NULL,
  [Type] nvarchar(255) NULL,
  [AttachmentBlob] varbinary(max) NULL
)
GO
