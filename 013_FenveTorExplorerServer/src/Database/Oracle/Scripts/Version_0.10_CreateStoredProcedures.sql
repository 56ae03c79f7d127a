-- Oracle data model update 0.10 CreateStoredProcedures: the procedures the configuration data access object calls.
-- Each (re)creates the view over the revision table after a property column was added to it.
CREATE OR REPLACE PROCEDURE DocumentViewCreateOrUpdate AS
BEGIN
EXECUTE IMMEDIATE 'CREATE OR REPLACE VIEW DocumentView AS SELECT * FROM DocumentRevision';
END;
GO
CREATE OR REPLACE PROCEDURE ObjectTagViewCreateOrUpdate AS
BEGIN
EXECUTE IMMEDIATE 'CREATE OR REPLACE VIEW ObjectTagView AS SELECT * FROM ObjectTagRevision';
END;
GO
