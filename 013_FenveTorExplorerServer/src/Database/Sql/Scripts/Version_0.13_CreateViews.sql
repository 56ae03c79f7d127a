-- Sql data model update 0.13 CreateViews: the views the data access objects read.
CREATE VIEW FolderView AS SELECT ID, ParentID, Name, AreaID, CreationDate, CreatedByUserID FROM [Folder]
GO
CREATE VIEW IndexedDocuments AS SELECT DISTINCT DR.DocumentID FROM DocumentRevision DR JOIN LnkDocumentRevisionContent L ON L.DocumentRevisionID = DR.ID JOIN DocumentRevisionContentIndex I ON I.DocumentRevisionContentID = L.DocumentRevisionContentID
GO
