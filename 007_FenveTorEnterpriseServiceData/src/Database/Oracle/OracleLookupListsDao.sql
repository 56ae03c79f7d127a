-- Schema of OracleLookupListsDao: the tables its SQL reads and writes. Run at every start, so each step is skipped when done.
BEGIN
  EXECUTE IMMEDIATE 'CREATE TABLE BCMeridianDocumentTypeProperties (
  DocumentTypeInternalName NVARCHAR2(255),
  PropertyInternalName NVARCHAR2(255),
  PropertyDisplayName NVARCHAR2(255),
  PropertyVisible NUMBER(1),
  PropertyRequired NUMBER(1),
  M360PropertyName NVARCHAR2(255),
  M360PropertyId NVARCHAR2(36),
  M360DocumentTypeId NVARCHAR2(36),
  M360BaseDocumentTypeId NVARCHAR2(36)
  )';
EXCEPTION WHEN OTHERS THEN
  IF SQLCODE <> -955 THEN RAISE; END IF;
END;
GO
BEGIN
  EXECUTE IMMEDIATE 'CREATE TABLE BCMeridianProjectTypes (
  Name NVARCHAR2(255),
  IsEnable NUMBER(1)
  )';
EXCEPTION WHEN OTHERS THEN
  IF SQLCODE <> -955 THEN RAISE; END IF;
END;
GO
