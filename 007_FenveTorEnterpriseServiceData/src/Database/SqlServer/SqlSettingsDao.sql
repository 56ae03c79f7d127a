-- Schema of SqlSettingsDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCRepositories', N'U') IS NULL
CREATE TABLE [dbo].[BCRepositories] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [SystemName] nvarchar(255) NULL,
  [Category] nvarchar(255) NULL,
  [RegistrationDate] datetime NULL,
  [Active] bit NULL,
  [ServerName] nvarchar(255) NULL,
  [StreamRoot] nvarchar(2000) NULL,
  [DatabaseCategory] nvarchar(255) NULL,
  [DatastoreName] nvarchar(255) NULL,
  [DatabaseName] nvarchar(255) NULL,
  [TrustedConnection] bit NULL,
  [UserName] nvarchar(255) NULL,
  [UserPassword] nvarchar(2000) NULL,
  [URL] nvarchar(2000) NULL,
  [LocID] nvarchar(255) NULL,
  [ConnectionString] nvarchar(2000) NULL,
  [SiteID] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCAppLocationCatalog', N'U') IS NULL
CREATE TABLE [dbo].[BCAppLocationCatalog] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Category] nvarchar(255) NULL,
  [RegistrationDate] datetime NULL,
  [URL] nvarchar(2000) NULL,
  [ServerName] nvarchar(255) NULL,
  [PortNumber] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCRepositoryConfiguration', N'U') IS NULL
CREATE TABLE [dbo].[BCRepositoryConfiguration] (
  [DmsSystemID] int NULL,
  [ConfigCategory] nvarchar(255) NULL,
  [ConfigData] varbinary(max) NULL
)
GO
IF OBJECT_ID(N'dbo.BCWebAccessServers', N'U') IS NULL
CREATE TABLE [dbo].[BCWebAccessServers] (
  [ServerURL] nvarchar(255) NULL,
  [ServerDesc] nvarchar(2000) NULL
)
GO
IF OBJECT_ID(N'dbo.BCToggles', N'U') IS NULL
CREATE TABLE [dbo].[BCToggles] (
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(2000) NULL,
  [Enabled] bit NULL
)
GO
