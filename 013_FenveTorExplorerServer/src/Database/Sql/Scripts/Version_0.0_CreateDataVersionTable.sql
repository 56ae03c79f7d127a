-- Sql data model update 0.0 CreateDataVersionTable: the tables the data access objects use, in their plainest form.
CREATE TABLE [DataVersion] (
  [DataVersionNumber] INT NULL,
  [TimeStamp] DATETIME NULL,
  [UpdateNumber] INT NULL,
  [UpdateTime] DATETIME NULL
)
GO
