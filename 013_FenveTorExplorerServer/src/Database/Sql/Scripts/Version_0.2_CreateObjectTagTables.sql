-- Sql data model update 0.2 CreateObjectTagTables: the tables the data access objects use, in their plainest form.
CREATE TABLE [ObjectTagRoot] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] NVARCHAR(1000) NULL,
  [ObjectTagNumber] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [ObjectTagTypeGroup] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [ObjectTagType] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [NAME] NVARCHAR(1000) NULL,
  [OBJECTTAGTYPEGGROUPID] INT NULL,
  [ObjectTagTypeGroupID] INT NULL
)
GO
CREATE TABLE [ObjectTagPropertySet] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [ObjectTagProperty] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [COLUMNNAME] NVARCHAR(1000) NULL,
  [DATATYPE] INT NULL,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [HASLOOKUPINDEX] BIT NULL,
  [INDEXED] BIT NULL,
  [INFULLTEXT] BIT NULL,
  [LENGTH] INT NULL,
  [NAME] NVARCHAR(1000) NULL,
  [OBJECTTAGPROPERTYSETID] INT NULL,
  [PROPERTYTYPE] INT NULL
)
GO
CREATE TABLE [ObjectTagKeyword] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ObjectTagPropertyID] INT NULL,
  [Value] NVARCHAR(1000) NULL,
  [Name] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [ObjectTag] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AREAID] INT NULL,
  [HasRevisionUnderChange] BIT NULL,
  [ImportSourceID] INT NULL,
  [LockAreaID] INT NULL,
  [ObjectTagRootID] INT NULL,
  [RetentionExpirationDate] DATETIME NULL,
  [RetentionModified] DATETIME NULL,
  [RetentionModifiedBy] NVARCHAR(1000) NULL,
  [RetentionRemoveLocalCopy] BIT NULL,
  [RetentionRestrictedAccess] BIT NULL,
  [RevisionCount] INT NULL,
  [SecProfileID] INT NULL,
  [StateChanged] DATETIME NULL,
  [StateText] NVARCHAR(1000) NULL,
  [ToDoAction] NVARCHAR(1000) NULL,
  [ToDoPerson] NVARCHAR(1000) NULL,
  [WFLog] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [ObjectTagRevision] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [CreatedByUserID] INT NULL,
  [EndDate] DATETIME NULL,
  [IsLatestRevision] BIT NULL,
  [ModificationDate] DATETIME NULL,
  [ModifiedByUserID] INT NULL,
  [Name] NVARCHAR(1000) NULL,
  [OBJECTTAGID] INT NULL,
  [ObjectTagTypeID] INT NULL,
  [RevisionNumber] NVARCHAR(1000) NULL,
  [RevisionState] INT NULL,
  [StartDate] DATETIME NULL
)
GO
CREATE TABLE [ObjectTagReferenceType] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [ObjectTagReference] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] NVARCHAR(1000) NULL,
  [ReferenceTypeID] INT NULL,
  [SourceID] INT NULL,
  [TargetID] INT NULL
)
GO
CREATE TABLE [ObjectTagReferenceExt] (
  [Direction] INT NULL,
  [GlobalID] INT NULL,
  [Name] NVARCHAR(1000) NULL,
  [ReferenceTypeID] INT NULL,
  [RevisionID] INT NULL
)
GO
CREATE TABLE [ObjectTagRevisionIndex] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Data] NVARCHAR(MAX) NULL,
  [FtiContent] NVARCHAR(MAX) NULL,
  [ObjectTagRevisionId] INT NULL
)
GO
CREATE TABLE [DocumentObjectTagRelation] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DocumentRevisionID] INT NULL,
  [ObjectTagRevisionID] INT NULL
)
GO
CREATE TABLE [DocumentObjectTagRelationExt] (
  [GlobalID] INT NULL,
  [RevisionID] INT NULL
)
GO
CREATE TABLE [ObjectTagDocumentRelationExt] (
  [GlobalID] INT NULL,
  [RevisionID] INT NULL
)
GO
CREATE TABLE [ObjectTagTableDefinition] (
  [TableName] NVARCHAR(1000) NULL,
  [UnderlyingName] NVARCHAR(1000) NULL,
  [Relation] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [ObjectTagRevisionCustom] (
  [ObjectTagRevisionID] INT NULL
)
GO
