-- Oracle data model update 3.0 CreateStoredProcedures: the procedures the import data access object calls.
-- After a revision is imported as the latest one (or a revision was deleted): the given revision becomes the latest of its document.
CREATE OR REPLACE PROCEDURE OnDocumentRevisionUpdate (revisionID IN NUMBER) AS
docID NUMBER(10);
BEGIN
SELECT DocumentID INTO docID FROM DocumentRevision WHERE ID = revisionID;
UPDATE DocumentRevision SET IsLatestRevision = CASE WHEN ID = revisionID THEN 1 ELSE 0 END WHERE DocumentID = docID;
UPDATE Document SET RevisionCount = (SELECT COUNT(*) FROM DocumentRevision WHERE DocumentID = docID) WHERE ID = docID;
END;
GO
CREATE OR REPLACE PROCEDURE OnObjectTagRevisionUpdate (revisionID IN NUMBER) AS
tagID NUMBER(10);
BEGIN
SELECT ObjectTagID INTO tagID FROM ObjectTagRevision WHERE ID = revisionID;
UPDATE ObjectTagRevision SET IsLatestRevision = CASE WHEN ID = revisionID THEN 1 ELSE 0 END WHERE ObjectTagID = tagID;
UPDATE ObjectTag SET RevisionCount = (SELECT COUNT(*) FROM ObjectTagRevision WHERE ObjectTagID = tagID) WHERE ID = tagID;
END;
GO
-- Folders that hold no document and no other folder, repeated until none is left.
CREATE OR REPLACE PROCEDURE DeleteEmptyFolders AS
BEGIN
LOOP
DELETE FROM Folder F
WHERE F.ParentID IS NOT NULL AND F.ParentID <> F.ID
AND NOT EXISTS (SELECT 1 FROM Document D WHERE D.FolderID = F.ID)
AND NOT EXISTS (SELECT 1 FROM Folder C WHERE C.ParentID = F.ID AND C.ID <> F.ID)
AND NOT EXISTS (SELECT 1 FROM Area A WHERE A.RootFolderID = F.ID);
EXIT WHEN SQL%ROWCOUNT = 0;
END LOOP;
END;
GO
-- Keyword values that no revision or area refers to any more.
CREATE OR REPLACE PROCEDURE DeleteUnusedKeywords AS
BEGIN
DELETE FROM DocumentKeyword K WHERE NOT EXISTS (SELECT 1 FROM LnkKeywordDocumentRevision L WHERE L.KeywordID = K.ID);
DELETE FROM ObjectTagKeyword K WHERE NOT EXISTS (SELECT 1 FROM LnkKeywordObjectTagRevision L WHERE L.KeywordID = K.ID);
DELETE FROM AreaKeyword K WHERE NOT EXISTS (SELECT 1 FROM LnkKeywordArea L WHERE L.KeywordID = K.ID);
END;
GO
