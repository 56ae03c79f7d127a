-- Oracle data model update 0.9 CreateFunctions: the functions the data access objects call.
-- The collection type that global IDs are bound as (GLOBALIDTABLETYPE, see GlobalIDsFactory).
CREATE OR REPLACE TYPE GLOBALIDTABLETYPE AS TABLE OF NVARCHAR2(255)
GO
-- The path of a folder: the names from the root down, each preceded by a backslash.
CREATE OR REPLACE FUNCTION GetFullPath (folderID IN NUMBER) RETURN NVARCHAR2 AS
fullPath NVARCHAR2(2000) := '';
BEGIN
FOR f IN (SELECT Name FROM Folder START WITH ID = folderID CONNECT BY NOCYCLE PRIOR ParentID = ID AND PRIOR ParentID <> PRIOR ID) LOOP
fullPath := '\' || f.Name || fullPath;
END LOOP;
RETURN fullPath;
END;
GO
-- The path of an area: the names of its parent areas and its own, each preceded by a backslash.
CREATE OR REPLACE FUNCTION GetAreaPath (areaID IN NUMBER) RETURN NVARCHAR2 AS
fullPath NVARCHAR2(2000) := '';
BEGIN
FOR a IN (SELECT Name FROM Area START WITH ID = areaID CONNECT BY NOCYCLE PRIOR ParentAreaID = ID AND PRIOR ParentAreaID <> PRIOR ID) LOOP
fullPath := '\' || a.Name || fullPath;
END LOOP;
RETURN fullPath;
END;
GO
