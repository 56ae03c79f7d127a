-- Schema of SqlImportProfilePermissionDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.QualeRexProfilePermission', N'U') IS NULL
CREATE TABLE [dbo].[QualeRexProfilePermission] (
  [ProfileID] int NULL,
  [GroupID] int NULL,
  [Permission] int NULL
)
GO
