-- Oracle data model update 0.7 CreateLinkTables: the tables the data access objects use, in their plainest form.
CREATE TABLE LnkDocumentRevisionContent (
  DocumentRevisionID NUMBER(10) NULL,
  DocumentRevisionContentID NUMBER(10) NULL
)
GO
CREATE TABLE LnkKeywordDocumentRevision (
  DocumentRevisionID NUMBER(10) NULL,
  KeywordID NUMBER(10) NULL
)
GO
CREATE TABLE LnkKeywordObjectTagRevision (
  KeywordID NUMBER(10) NULL,
  ObjectTagRevisionID NUMBER(10) NULL
)
GO
