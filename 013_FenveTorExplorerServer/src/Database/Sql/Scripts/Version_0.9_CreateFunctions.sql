-- Sql data model update 0.9 CreateFunctions: the functions the data access objects call.
-- The path of a folder: the names from the root down, each preceded by a backslash.
CREATE FUNCTION dbo.GetFullPath (@folderID INT) RETURNS NVARCHAR(MAX) AS
BEGIN
DECLARE @path NVARCHAR(MAX) = N'';
DECLARE @id INT = @folderID;
DECLARE @name NVARCHAR(1000);
DECLARE @parent INT;
WHILE @id IS NOT NULL
BEGIN
SELECT @name = [Name], @parent = [ParentID] FROM [Folder] WHERE [ID] = @id;
IF @@ROWCOUNT = 0 BREAK;
SET @path = N'\' + ISNULL(@name, N'') + @path;
IF @parent = @id SET @parent = NULL;
SET @id = @parent;
END
RETURN @path;
END
GO
-- The path of an area: the names of its parent areas and its own, each preceded by a backslash.
CREATE FUNCTION dbo.GetAreaPath (@areaID INT) RETURNS NVARCHAR(MAX) AS
BEGIN
DECLARE @path NVARCHAR(MAX) = N'';
DECLARE @id INT = @areaID;
DECLARE @name NVARCHAR(1000);
DECLARE @parent INT;
WHILE @id IS NOT NULL
BEGIN
SELECT @name = [Name], @parent = [ParentAreaID] FROM [Area] WHERE [ID] = @id;
IF @@ROWCOUNT = 0 BREAK;
SET @path = N'\' + ISNULL(@name, N'') + @path;
IF @parent = @id SET @parent = NULL;
SET @id = @parent;
END
RETURN @path;
END
GO
