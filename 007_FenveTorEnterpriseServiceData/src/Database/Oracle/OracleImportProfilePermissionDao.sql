-- Schema of OracleImportProfilePermissionDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
BEGIN
  EXECUTE IMMEDIATE 'CREATE TABLE QualeRexProfilePermission (
  ProfileID NUMBER(10),
  GroupID NUMBER(10),
  Permission NUMBER(10)
  )';
EXCEPTION WHEN OTHERS THEN
  IF SQLCODE <> -955 THEN RAISE; END IF;
END;
GO
