-- Schema of SqlUserPreferencesDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCUserSettings', N'U') IS NULL
CREATE TABLE [dbo].[BCUserSettings] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [UserID] int NULL,
  [SettingsName] nvarchar(255) NULL,
  [GlobalConfig] bit NULL,
  [Data] varbinary(max) NULL
)
GO
