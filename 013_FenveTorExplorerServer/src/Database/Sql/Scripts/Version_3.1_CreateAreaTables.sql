-- Sql data model update 3.1 CreateAreaTables: the tables the data access objects use, in their plainest form.
CREATE TABLE [AreaType] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [ISPROJECT] BIT NULL,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [AreaPropertySet] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [AreaProperty] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AREAPROPERTYSETID] INT NULL,
  [COLUMNNAME] NVARCHAR(1000) NULL,
  [DATATYPE] INT NULL,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [HASLOOKUPINDEX] BIT NULL,
  [INDEXED] BIT NULL,
  [INFULLTEXT] BIT NULL,
  [LENGTH] INT NULL,
  [NAME] NVARCHAR(1000) NULL,
  [PROPERTYTYPE] INT NULL
)
GO
CREATE TABLE [AreaKeyword] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AreaPropertyID] INT NULL,
  [NAME] NVARCHAR(1000) NULL,
  [VALUE] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [Area] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AreaPath] NVARCHAR(MAX) NULL,
  [AreaTypeID] INT NULL,
  [CreatedByUserID] INT NULL,
  [CreationDate] DATETIME NULL,
  [ImportSourceID] INT NULL,
  [IsProject] BIT NULL,
  [IsRoot] BIT NULL,
  [Manager] INT NULL,
  [Name] NVARCHAR(1000) NULL,
  [ParentAreaID] INT NULL,
  [RootFolderID] INT NULL,
  [SecProfileID] INT NULL,
  [StateChanged] DATETIME NULL,
  [StateText] NVARCHAR(1000) NULL,
  [ToDoAction] NVARCHAR(1000) NULL,
  [ProjectNumber] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [LnkKeywordArea] (
  [AreaID] INT NULL,
  [KeywordID] INT NULL
)
GO
CREATE TABLE [AreaIndex] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AreaID] INT NULL,
  [Data] NVARCHAR(MAX) NULL,
  [FtiContent] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [AreaDocumentRelation] (
  [AreaID] INT NULL,
  [MasterID] INT NULL,
  [ProjectCopyID] INT NULL,
  [MasterOriginalRevisionID] INT NULL,
  [MasterReleaseRevisionID] INT NULL
)
GO
CREATE TABLE [AreaObjectTagRelation] (
  [AreaID] INT NULL,
  [MasterID] INT NULL,
  [ProjectCopyID] INT NULL,
  [MasterOriginalRevisionID] INT NULL,
  [MasterReleaseRevisionID] INT NULL
)
GO
CREATE TABLE [ImportArea] (
  [ID] INT NOT NULL PRIMARY KEY,
  [ExternalID] INT NULL,
  [Flag1] BIT NULL,
  [Flag2] BIT NULL,
  [GlobalID] INT NULL,
  [Imported] DATETIME NULL
)
GO
CREATE TABLE [AreaTableDefinition] (
  [TableName] NVARCHAR(1000) NULL,
  [UnderlyingName] NVARCHAR(1000) NULL,
  [Relation] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [AreaCustom] (
  [AreaID] INT NULL
)
GO
