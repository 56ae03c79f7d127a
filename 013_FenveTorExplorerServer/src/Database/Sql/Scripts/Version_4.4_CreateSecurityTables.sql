-- Sql data model update 4.4 CreateSecurityTables: the tables the data access objects use, in their plainest form.
CREATE TABLE [SecCategory] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Description] NVARCHAR(MAX) NULL,
  [Name] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [SecProfile] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [SecRole] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Description] NVARCHAR(MAX) NULL,
  [ListArea] BIT NULL,
  [ListDocument] BIT NULL,
  [ListObjectTag] BIT NULL,
  [Name] NVARCHAR(1000) NULL,
  [Permissions] INT NULL
)
GO
CREATE TABLE [SecRoleAssignment] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [SecCategoryID] INT NULL,
  [SecProfileID] INT NULL,
  [SecRoleID] INT NULL
)
GO
CREATE TABLE [SecDocHierarchy] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AreaID] INT NULL,
  [SecProfileID] INT NULL
)
GO
CREATE TABLE [SecTagHierarchy] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [SecProfileID] INT NULL,
  [AreaID] INT NULL
)
GO
CREATE TABLE [SecDocProperty] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AreaID] INT NULL,
  [PropertyID] INT NULL,
  [PropertyLevel] INT NULL
)
GO
CREATE TABLE [SecGlobalAssigment] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Everyone] BIT NULL,
  [GroupID] INT NULL,
  [Permissions] INT NULL,
  [UserID] INT NULL
)
GO
CREATE TABLE [SecUserAssignment] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AreaID] INT NULL,
  [Everyone] BIT NULL,
  [GroupID] INT NULL,
  [SecCategoryID] INT NULL,
  [UserID] INT NULL
)
GO
CREATE TABLE [SecTagProperty] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AreaID] INT NULL,
  [PropertyID] INT NULL,
  [PropertyLevel] INT NULL
)
GO
