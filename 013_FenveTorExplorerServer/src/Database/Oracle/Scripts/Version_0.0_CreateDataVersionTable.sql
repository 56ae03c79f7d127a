-- Oracle data model update 0.0 CreateDataVersionTable: the tables the data access objects use, in their plainest form.
CREATE TABLE DataVersion (
  DataVersionNumber NUMBER(10) NULL,
  "TIMESTAMP" TIMESTAMP NULL,
  UpdateNumber NUMBER(10) NULL,
  UpdateTime TIMESTAMP NULL
)
GO
