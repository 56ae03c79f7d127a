-- Sql data model update 0.3 CreateUserTables: the tables the data access objects use, in their plainest form.
CREATE TABLE [User] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [CreatedByProfileProvider] BIT NULL,
  [ISACTIVE] BIT NULL,
  [Name] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [UserGroup] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] NVARCHAR(1000) NULL,
  [UserID] INT NULL,
  [GroupID] INT NULL
)
GO
