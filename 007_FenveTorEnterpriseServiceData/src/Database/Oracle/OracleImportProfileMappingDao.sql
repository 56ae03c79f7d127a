-- Schema of OracleImportProfileMappingDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
BEGIN
  EXECUTE IMMEDIATE 'CREATE TABLE QualeRexProfileMapping (
  ProfileID NUMBER(10),
  TargetField NVARCHAR2(255),
  SourceType NVARCHAR2(255),
  Source NVARCHAR2(2000),
  ValidatePropertyYN NUMBER(1)
  )';
EXCEPTION WHEN OTHERS THEN
  IF SQLCODE <> -955 THEN RAISE; END IF;
END;
GO
