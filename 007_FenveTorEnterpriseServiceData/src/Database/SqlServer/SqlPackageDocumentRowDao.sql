-- Schema of SqlPackageDocumentRowDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCPackageDocumentRow', N'U') IS NULL
CREATE TABLE [dbo].[BCPackageDocumentRow] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [ImportOrder] int NULL,
  [PackageID] int NULL,
  [DocumentNumber] nvarchar(255) NULL,
  [DocumentName] nvarchar(2000) NULL,
  [DocumentType] nvarchar(255) NULL,
  [RevisionNumber] nvarchar(255) NULL,
  [RevisionSort] nvarchar(255) NULL,
  [HybridSort] nvarchar(255) NULL,
  [SourceContentPath] nvarchar(2000) NULL,
  [RenditionContentPath] nvarchar(2000) NULL,
  [ImportFolder] nvarchar(2000) NULL,
  [ImportSourceContent] bit NULL,
  [ImportRenditionContent] bit NULL,
  [ActionDefault] nvarchar(255) NULL,
  [ActionUser] nvarchar(255) NULL,
  [ActionPerformed] nvarchar(255) NULL,
  [ImportSkippedReason] nvarchar(255) NULL,
  [ActionFeedback] nvarchar(2000) NULL,
  [MatchedFolder] nvarchar(2000) NULL,
  [MatchedDocID] nvarchar(255) NULL,
  [MatchedDocPath] nvarchar(2000) NULL,
  [Properties] varbinary(max) NULL,
  [WorkflowState] nvarchar(255) NULL,
  [GlobalID] nvarchar(255) NULL,
  [ProjectNumber] nvarchar(255) NULL,
  [ChangedByPortal] nvarchar(255) NULL
)
GO
