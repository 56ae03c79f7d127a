-- Schema of SqlAuditTrailDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCAuditTrail', N'U') IS NULL
CREATE TABLE [dbo].[BCAuditTrail] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ActionName] nvarchar(255) NULL,
  [RepositoryName] nvarchar(255) NULL,
  [Context] nvarchar(2000) NULL,
  [UserName] nvarchar(255) NULL,
  [UserFullName] nvarchar(255) NULL,
  [ActionArg1] nvarchar(2000) NULL,
  [ActionArg2] nvarchar(2000) NULL,
  [ActionArg3] nvarchar(2000) NULL,
  [ActionDate] datetime NULL,
  [ObjectID] nvarchar(255) NULL,
  [ObjectName] nvarchar(2000) NULL,
  [ObjectPath] nvarchar(2000) NULL,
  [ObjectRevision] nvarchar(255) NULL
)
GO
IF OBJECT_ID(N'dbo.BCAuditAction', N'U') IS NULL
CREATE TABLE [dbo].[BCAuditAction] (
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(2000) NULL,
  [Enabled] bit NULL
)
GO
