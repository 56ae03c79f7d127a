-- Schema of SqlPackageReferenceRowDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
IF OBJECT_ID(N'dbo.BCPackageReferenceRow', N'U') IS NULL
CREATE TABLE [dbo].[BCPackageReferenceRow] (
  [ID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [PackageID] int NULL,
  [SourceDocumentNumber] nvarchar(255) NULL,
  [TargetDocumentNumber] nvarchar(255) NULL,
  [SourceRevisionNumber] nvarchar(255) NULL,
  [TargetRevisionNumber] nvarchar(255) NULL,
  [ReferenceName] nvarchar(255) NULL,
  [ReferenceType] nvarchar(255) NULL
)
GO
