-- Schema of SqlRenderingConfigDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCRenderingConfiguration', N'U') IS NULL
CREATE TABLE [dbo].[BCRenderingConfiguration] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(255) NULL,
  [Data] varbinary(max) NULL
)
GO
