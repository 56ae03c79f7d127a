-- Schema of SqlSecurityDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCSite', N'U') IS NULL
CREATE TABLE [dbo].[BCSite] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(255) NULL,
  [Description] nvarchar(2000) NULL,
  [UserGroupID] int NULL,
  [AdminGroupID] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCUser', N'U') IS NULL
CREATE TABLE [dbo].[BCUser] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [NAME] nvarchar(255) NULL,
  [OrgUnit] nvarchar(255) NULL,
  [ActiveUser] bit NULL,
  [DateAdded] datetime NULL,
  [AddedByUserID] int NULL,
  [DateModified] datetime NULL,
  [ModifiedByUserID] int NULL,
  [ManagerID] int NULL,
  [ExtUser] bit NULL,
  [ExtKey] nvarchar(255) NULL,
  [EmailAddress] nvarchar(255) NULL,
  [Address] nvarchar(2000) NULL,
  [Initials] nvarchar(255) NULL,
  [Title] nvarchar(255) NULL,
  [DisplayName] nvarchar(255) NULL,
  [Description] nvarchar(2000) NULL,
  [DefaultAccountName] nvarchar(255) NULL,
  [SecurityToken] nvarchar(2000) NULL,
  [SecurityTokenCreated] datetime NULL,
  [AllowFormsAuthentication] bit NULL,
  [LockedUser] bit NULL
)
GO
IF OBJECT_ID(N'dbo.BCGroup', N'U') IS NULL
CREATE TABLE [dbo].[BCGroup] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [NAME] nvarchar(255) NULL,
  [DisplayName] nvarchar(255) NULL,
  [Description] nvarchar(2000) NULL,
  [Everyone] bit NULL,
  [SiteID] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCGroupUsers', N'U') IS NULL
CREATE TABLE [dbo].[BCGroupUsers] (
  [BCGroupID] int NULL,
  [BCUserID] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCGroupHierarchy', N'U') IS NULL
CREATE TABLE [dbo].[BCGroupHierarchy] (
  [BCGroupID] int NULL,
  [SubGroupID] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCGroupPermission', N'U') IS NULL
CREATE TABLE [dbo].[BCGroupPermission] (
  [BCGroupID] int NULL,
  [Permission] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCUserAcountMap', N'U') IS NULL
CREATE TABLE [dbo].[BCUserAcountMap] (
  [BCUserID] int NULL,
  [SID] nvarchar(255) NULL,
  [AccountName] nvarchar(255) NULL,
  [Prior] int NULL
)
GO
IF OBJECT_ID(N'dbo.BCDirectorySyncConfig', N'U') IS NULL
CREATE TABLE [dbo].[BCDirectorySyncConfig] (
  [Name] nvarchar(255) NULL,
  [ADServer] nvarchar(255) NULL,
  [ADUserName] nvarchar(255) NULL,
  [ADPassword] nvarchar(2000) NULL,
  [SyncKind] nvarchar(255) NULL,
  [RenameDuplicate] bit NULL,
  [GroupMapData] varbinary(max) NULL,
  [ConfigData] varbinary(max) NULL,
  [FieldMapData] varbinary(max) NULL
)
GO
INSERT INTO BCGroup (NAME, DisplayName, Description, Everyone) SELECT 'Everyone', 'Everyone', ' ', 1  WHERE NOT EXISTS (SELECT 1 FROM BCGroup WHERE Everyone = 1)
GO
