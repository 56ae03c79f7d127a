-- Sql data model update 0.10 CreateStoredProcedures: the procedures the configuration data access object calls.
-- Each (re)creates the view over the revision table after a property column was added to it.
CREATE PROCEDURE DocumentViewCreateOrUpdate AS
BEGIN
IF OBJECT_ID('DocumentView', 'V') IS NOT NULL EXEC('DROP VIEW DocumentView');
EXEC('CREATE VIEW DocumentView AS SELECT * FROM DocumentRevision');
END
GO
CREATE PROCEDURE ObjectTagViewCreateOrUpdate AS
BEGIN
IF OBJECT_ID('ObjectTagView', 'V') IS NOT NULL EXEC('DROP VIEW ObjectTagView');
EXEC('CREATE VIEW ObjectTagView AS SELECT * FROM ObjectTagRevision');
END
GO
