-- Schema of SqlResourceContentDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCResourceStorage', N'U') IS NULL
CREATE TABLE [dbo].[BCResourceStorage] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [UserID] int NULL,
  [DisplayName] nvarchar(255) NULL,
  [ResourceName] nvarchar(255) NULL,
  [ResourceType] nvarchar(255) NULL,
  [Data] varbinary(max) NULL
)
GO
