-- Sql data model update 0.1 CreateDocumentTables: the tables the data access objects use, in their plainest form.
CREATE TABLE [DocumentRoot] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] NVARCHAR(1000) NULL,
  [DocumentNumber] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [DocumentTypeGroup] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [DocumentType] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [DocumentTypeGroupID] INT NULL,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [DocumentPropertySet] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [DocumentProperty] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [COLUMNNAME] NVARCHAR(1000) NULL,
  [DATATYPE] INT NULL,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [DOCUMENTPROPERTYSETID] INT NULL,
  [HASLOOKUPINDEX] BIT NULL,
  [INDEXED] BIT NULL,
  [INFULLTEXT] BIT NULL,
  [LENGTH] INT NULL,
  [NAME] NVARCHAR(1000) NULL,
  [PROPERTYTYPE] INT NULL
)
GO
CREATE TABLE [DocumentKeyword] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DocumentPropertyID] INT NULL,
  [NAME] NVARCHAR(1000) NULL,
  [VALUE] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [Folder] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AreaID] INT NULL,
  [CreatedByUserID] INT NULL,
  [CreationDate] DATETIME NULL,
  [Name] NVARCHAR(1000) NULL,
  [PARENTID] INT NULL
)
GO
CREATE TABLE [Document] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [AREAID] INT NULL,
  [DocumentRootID] INT NULL,
  [FolderID] INT NULL,
  [HasRevisionUnderChange] BIT NULL,
  [ImportSourceID] INT NULL,
  [LockAreaID] INT NULL,
  [OwnerSourceID] INT NULL,
  [PageLayout] NVARCHAR(1000) NULL,
  [PageOrientation] NVARCHAR(1000) NULL,
  [PageSize] NVARCHAR(1000) NULL,
  [PenSettingsFile] NVARCHAR(1000) NULL,
  [RenderColor] NVARCHAR(1000) NULL,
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
  [WorkflowState] NVARCHAR(1000) NULL,
  [WFLog] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [DocumentRevision] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [CreatedByUserID] INT NULL,
  [DOCUMENTID] INT NULL,
  [DocumentRevisionContentID] INT NULL,
  [DocumentTypeID] INT NULL,
  [EndDate] DATETIME NULL,
  [FileSize] BIGINT NULL,
  [Filename] NVARCHAR(1000) NULL,
  [HasHotspots] BIT NULL,
  [HasRedlines] BIT NULL,
  [HasRendition] BIT NULL,
  [IsLatestRevision] BIT NULL,
  [ModificationDate] DATETIME NULL,
  [ModifiedByUserID] INT NULL,
  [RenditionUpdated] DATETIME NULL,
  [RevisionNumber] NVARCHAR(1000) NULL,
  [RevisionState] INT NULL,
  [StartDate] DATETIME NULL
)
GO
CREATE TABLE [DocumentReferenceType] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [DISPLAYNAME] NVARCHAR(1000) NULL,
  [ISPART] BIT NULL,
  [NAME] NVARCHAR(1000) NULL
)
GO
CREATE TABLE [DocumentReference] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Name] NVARCHAR(1000) NULL,
  [ReferenceTypeID] INT NULL,
  [SourceID] INT NULL,
  [TargetID] INT NULL
)
GO
CREATE TABLE [DocumentReferenceExt] (
  [Direction] INT NULL,
  [GlobalID] INT NULL,
  [Name] NVARCHAR(1000) NULL,
  [ReferenceTypeID] INT NULL,
  [RevisionID] INT NULL
)
GO
CREATE TABLE [DocumentRevisionIndex] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Data] NVARCHAR(MAX) NULL,
  [DocumentRevisionId] INT NULL,
  [FtiContent] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [DocumentTableDefinition] (
  [TableName] NVARCHAR(1000) NULL,
  [UnderlyingName] NVARCHAR(1000) NULL,
  [Relation] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [DocumentRevisionCustom] (
  [DocumentRevisionID] INT NULL
)
GO
