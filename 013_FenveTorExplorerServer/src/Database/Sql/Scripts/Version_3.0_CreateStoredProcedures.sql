-- Sql data model update 3.0 CreateStoredProcedures: the procedures the import data access object calls.
-- After a revision is imported as the latest one (or a revision was deleted): the given revision becomes the latest of its document.
CREATE PROCEDURE OnDocumentRevisionUpdate @revisionID INT AS
BEGIN
DECLARE @documentID INT;
SELECT @documentID = [DocumentID] FROM [DocumentRevision] WHERE [ID] = @revisionID;
UPDATE [DocumentRevision] SET [IsLatestRevision] = CASE WHEN [ID] = @revisionID THEN 1 ELSE 0 END WHERE [DocumentID] = @documentID;
UPDATE [Document] SET [RevisionCount] = (SELECT COUNT(*) FROM [DocumentRevision] WHERE [DocumentID] = @documentID) WHERE [ID] = @documentID;
END
GO
CREATE PROCEDURE OnObjectTagRevisionUpdate @revisionID INT AS
BEGIN
DECLARE @objectTagID INT;
SELECT @objectTagID = [ObjectTagID] FROM [ObjectTagRevision] WHERE [ID] = @revisionID;
UPDATE [ObjectTagRevision] SET [IsLatestRevision] = CASE WHEN [ID] = @revisionID THEN 1 ELSE 0 END WHERE [ObjectTagID] = @objectTagID;
UPDATE [ObjectTag] SET [RevisionCount] = (SELECT COUNT(*) FROM [ObjectTagRevision] WHERE [ObjectTagID] = @objectTagID) WHERE [ID] = @objectTagID;
END
GO
-- Folders that hold no document and no other folder, repeated until none is left.
CREATE PROCEDURE DeleteEmptyFolders AS
BEGIN
WHILE 1 = 1
BEGIN
DELETE F FROM [Folder] F
WHERE F.[ParentID] IS NOT NULL AND F.[ParentID] <> F.[ID]
AND NOT EXISTS (SELECT 1 FROM [Document] D WHERE D.[FolderID] = F.[ID])
AND NOT EXISTS (SELECT 1 FROM [Folder] C WHERE C.[ParentID] = F.[ID] AND C.[ID] <> F.[ID])
AND NOT EXISTS (SELECT 1 FROM [Area] A WHERE A.[RootFolderID] = F.[ID]);
IF @@ROWCOUNT = 0 BREAK;
END
END
GO
-- Keyword values that no revision or area refers to any more.
CREATE PROCEDURE DeleteUnusedKeywords AS
BEGIN
DELETE K FROM [DocumentKeyword] K WHERE NOT EXISTS (SELECT 1 FROM [LnkKeywordDocumentRevision] L WHERE L.[KeywordID] = K.[ID]);
DELETE K FROM [ObjectTagKeyword] K WHERE NOT EXISTS (SELECT 1 FROM [LnkKeywordObjectTagRevision] L WHERE L.[KeywordID] = K.[ID]);
DELETE K FROM [AreaKeyword] K WHERE NOT EXISTS (SELECT 1 FROM [LnkKeywordArea] L WHERE L.[KeywordID] = K.[ID]);
END
GO
