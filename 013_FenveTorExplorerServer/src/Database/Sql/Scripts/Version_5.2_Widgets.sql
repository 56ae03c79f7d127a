-- Sql data model update 5.2 Widgets: the tables the data access objects use, in their plainest form.
CREATE TABLE [Widgets] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Format] NVARCHAR(1000) NULL,
  [LastUpdated] DATETIME NULL,
  [Section] NVARCHAR(1000) NULL,
  [Title] NVARCHAR(1000) NULL,
  [Type] NVARCHAR(50) NULL,
  [WidgetOrder] INT NULL
)
GO
CREATE TABLE [WidgetData] (
  [ID] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [Caption] NVARCHAR(1000) NULL,
  [HtmlColorCode] NVARCHAR(1000) NULL,
  [MaxValue] NVARCHAR(1000) NULL,
  [MinValue] NVARCHAR(1000) NULL,
  [Value] NVARCHAR(1000) NULL,
  [WidgetDataOrder] INT NULL,
  [WidgetID] INT NULL,
  [XValue] NVARCHAR(1000) NULL,
  [YValue] NVARCHAR(1000) NULL
)
GO
