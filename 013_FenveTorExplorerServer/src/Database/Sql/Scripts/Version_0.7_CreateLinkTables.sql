-- Sql data model update 0.7 CreateLinkTables: the tables the data access objects use, in their plainest form.
CREATE TABLE [LnkDocumentRevisionContent] (
  [DocumentRevisionID] INT NULL,
  [DocumentRevisionContentID] INT NULL
)
GO
CREATE TABLE [LnkKeywordDocumentRevision] (
  [DocumentRevisionID] INT NULL,
  [KeywordID] INT NULL
)
GO
CREATE TABLE [LnkKeywordObjectTagRevision] (
  [KeywordID] INT NULL,
  [ObjectTagRevisionID] INT NULL
)
GO
