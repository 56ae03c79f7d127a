/*
 * Implements the SQL Server side of repository configuration as overrides of DbConfigurationDao.
 * It reads and creates document, object-tag and area types, reference types, property sets and
 * property definitions, and supplies the command text that the base class formats. Creating a
 * property resolves or creates its property set, rejects duplicate or over-long names and inserts
 * the definition row; for regular, non-document properties it then adds a nullable column to the
 * custom table and, for documents and object tags, refreshes the view by stored procedure. Index
 * rebuilds drop every I_MANAGED index on a table, create one single-column index per property and
 * reset the Indexed flags. Full-text rebuilds empty an index table, refill it from the latest
 * revisions (in batches when the table is large) and then start a full population, while
 * ExecuteQueriesCore runs free query text and can commit the ambient transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.DatabaseItems;
using FenveTor.Explorer.Common.BusinessObjects.Indexes;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.ExplorerServer.Data.Configurations;
using FenveTor.ExplorerServer.Data.Core;
using FenveTor.ExplorerServer.Data.DataTransferObjects;
using FenveTor.ExplorerServer.Data.Sql.Common;
using FenveTor.ExplorerServer.Data.Sql.Resources;
using FenveTor.Logging;

namespace FenveTor.ExplorerServer.Data.Sql.Configurations
{
    /// <summary>
    /// All data access goes through the base class helpers QueryWithRowMapperDelegate,
    /// ExecuteNonQuery, ExecuteScalar and CreateDbParameters, with command text written for SQL
    /// Server: SCOPE_IDENTITY, sys catalog views, bracketed identifiers and full-text index
    /// commands.
    /// </summary>
    public sealed class SqlConfigurationDao : DbConfigurationDao
    {
        /// <summary>
        /// This value has two roles. It is the longest name accepted for properties, types and
        /// reference types (255 characters pass, 256 throw), and it is passed to
        /// Util.CreateColumnDefinition whenever a custom column is built.
        /// </summary>
        private const int MINIMUMSTRINGLENGTH = 255;

        public SqlConfigurationDao(IDaoFacade facade, ILogger logger, FenveTor.Afx.Extensions.Caching.GarveTia.CacheProvider cacheProvider, SqlUtil dbUtil, SqlValidator validator)
            : base(facade, logger, cacheProvider, dbUtil, validator)
        {
        }

        protected override List<RepositoryDataVersion> GetDataVersionsCore()
        {
            // Maps every DataVersion row by column position. It passes 0 as the default for both
            // number columns and DateTime.MinValue for the update time.
            return QueryWithRowMapperDelegate(
                 CommandType.Text,
                 "SELECT DataVersionNumber, UpdateNumber, UpdateTime FROM DataVersion",
                 (dataReader, rowNum) => new RepositoryDataVersion()
                 {
                     DataVersionNumber = Util.GetInt32(dataReader, 0, 0),
                     UpdateNumber = Util.GetInt32(dataReader, 1, 0),
                     LastUpdated = Util.GetDateTime(dataReader, 2, DateTime.MinValue),
                 }).ToList();
        }

        protected override string GetDocumentPropertySetsCommandText()
        {

            // Selects ID and then NAME; the object tag and area property set texts below keep the
            // same two columns in the same order.
            return "SELECT ID, NAME FROM DOCUMENTPROPERTYSET";
        }

        protected override string GetObjectTagPropertySetsCommandText()
        {

            return "SELECT ID, NAME FROM OBJECTTAGPROPERTYSET";
        }

        protected override string GetAreaPropertySetsCommandText()
        {
            return "SELECT ID, NAME FROM AREAPROPERTYSET";
        }

        protected override string GetUpdateObjectTagTypeCommandText()
        {
            // These are format slots: {0} takes the new display name and {1} the Name that selects
            // the row to change.
            return " UPDATE ObjectTagType SET DisplayName = {0} WHERE (Name = {1}) ";
        }

        protected override string GetUpdateDocumentTypeCommandText()
        {
            return " UPDATE DocumentType SET DisplayName = {0} WHERE (Name = {1}) ";
        }

        protected override string GetCreateDocumentTypeCommandText()
        {
            // The slots {0}, {1} and {2} take the name, the display name and the document type
            // group ID, in the order of the column list.
            return "INSERT INTO DOCUMENTTYPE (NAME,DISPLAYNAME,DocumentTypeGroupID) VALUES ({0},{1},{2})";
        }

        protected override string GetCreateObjectTagTypeCommandText()
        {
            return "INSERT INTO OBJECTTAGTYPE (NAME,DISPLAYNAME) VALUES ({0},{1})";
        }

        protected override string GetCreateDocumentPropertyColumnCommandText(string tableName, string columnName, PropertyDefinition propertyDefinition)
        {

            // The column always goes to DocumentRevisionCustomTableName and is declared NULL, so
            // existing revision rows need no value when the column is added.
            string columnDefinition = Util.CreateColumnDefinition(propertyDefinition, MINIMUMSTRINGLENGTH);
            return string.Format("ALTER TABLE {2} ADD {0} {1} NULL", columnName, columnDefinition, DocumentRevisionCustomTableName);
        }

        protected override string GetCreateObjectTagPropertyColumnCommandText(string tableName, string columnName, PropertyDefinition propertyDefinition)
        {
            string columnDefinition = Util.CreateColumnDefinition(propertyDefinition, MINIMUMSTRINGLENGTH);
            // This builds the same ALTER TABLE as the document version, aimed at
            // ObjectTagRevisionCustomTableName.
            return string.Format("ALTER TABLE {2} ADD {0} {1} NULL", columnName, columnDefinition, ObjectTagRevisionCustomTableName);
        }

        protected override string GetCreateAreaPropertyColumnCommandText(string tableName, string columnName, PropertyDefinition propertyDefinition)
        {
            string columnDefinition = Util.CreateColumnDefinition(propertyDefinition, MINIMUMSTRINGLENGTH);
            // This builds the same ALTER TABLE as the document version, aimed at
            // AreaRevisionCustomTableName, which resolves to the Area table.
            return string.Format("ALTER TABLE {2} ADD {0} {1} NULL", columnName, columnDefinition, AreaRevisionCustomTableName);
        }

        protected override DbPropertyDefinitionCollection GetFolderPropertyDefinitionsCore()
        {
            // Folder property definitions come from ResourceReader.GetFolderPropertyDefinitions
            // and are not queried from the database here.
            return ResourceReader.GetFolderPropertyDefinitions();
        }

        protected override List<DbDocType> GetAllDocumentTypesCore()
        {
            //***********************************************************************
            //** Select has 5 columns.
            var commandText = "SELECT DOCUMENTTYPE.ID, DOCUMENTTYPE.NAME, DOCUMENTTYPE.DISPLAYNAME, " +
                    " DOCUMENTTYPE.DOCUMENTTYPEGROUPID, DOCUMENTTYPEGROUP.NAME AS GROUPNAME " +
                    " FROM DOCUMENTTYPE INNER JOIN DOCUMENTTYPEGROUP ON DOCUMENTTYPEGROUP.ID = DOCUMENTTYPE.DOCUMENTTYPEGROUPID ";

            // The inner join drops any document type whose DOCUMENTTYPEGROUPID has no matching
            // DOCUMENTTYPEGROUP row. Only Name is trimmed, and -1 is the default passed for both
            // ID columns.
            return QueryWithRowMapperDelegate(
                CommandType.Text,
                commandText,
                (dataReader, rowNum) => new DbDocType()
                {
                    ID = Util.GetInt32(dataReader, 0, -1),
                    Name = Util.GetString(dataReader, 1, "").Trim(),
                    DisplayName = Util.GetString(dataReader, 2, ""),
                    GroupID = Util.GetInt32(dataReader, 3, -1),
                    GroupName = Util.GetString(dataReader, 4, "")
                }).ToList();
        }

        protected override List<DbObjectTagType> GetAllObjectTagTypesCore()
        {
            //** Select has 3 columns.         
            const string _CommandText = " SELECT OBJECTTAGTYPE.ID, OBJECTTAGTYPE.NAME, OBJECTTAGTYPE.DISPLAYNAME " +
                " FROM OBJECTTAGTYPE ";

            // Only Name is trimmed; DisplayName is returned as stored.
            return (QueryWithRowMapperDelegate(
                CommandType.Text,
                _CommandText,
                (dataReader, rowNum) => new DbObjectTagType()
                {
                    ID = Util.GetInt32(dataReader, 0, -1),
                    Name = Util.GetString(dataReader, 1, "").Trim(),
                    DisplayName = Util.GetString(dataReader, 2, "")
                })).ToList();
        }

        protected override List<DbAreaType> GetAllAreaTypesCore()
        {
            //** Select has 4 columns.         
            const string CommandText = " SELECT ID, NAME, DISPLAYNAME, ISPROJECT FROM AREATYPE ";

            // IsProject comes from the ISPROJECT column, which CreateAreaTypeCore fills from its
            // isProject argument.
            return QueryWithRowMapperDelegate(
                CommandType.Text,
                CommandText,
                (dataReader, rowNum) => new DbAreaType()
                {
                    ID = Util.GetInt32(dataReader, 0, -1),
                    Name = Util.GetString(dataReader, 1, "").Trim(),
                    DisplayName = Util.GetString(dataReader, 2, ""),
                    IsProject = Util.GetBoolean(dataReader, 3),
                }).ToList();
        }

        protected override List<DbDocTypeGroup> GetDocumentTypeGroupsCore()
        {
            const string CommandText = "SELECT ID, NAME, DISPLAYNAME FROM DOCUMENTTYPEGROUP";

            // Groups are mapped like document types, without the join.
            return QueryWithRowMapperDelegate(
                CommandType.Text,
                CommandText,
                (dataReader, rowNum) => new DbDocTypeGroup()
                {
                    ID = Util.GetInt32(dataReader, 0, -1),
                    Name = Util.GetString(dataReader, 1, "").Trim(),
                    DisplayName = Util.GetString(dataReader, 2, "")
                }).ToList();
        }

        protected override List<DbDocumentReferenceType> GetDocumentReferenceTypesCore()
        {
            const string CommandText = "SELECT ID, NAME, DISPLAYNAME, ISPART FROM DOCUMENTREFERENCETYPE";

            // Unlike the type tables, the ID here is read as a string through Util.GetIDAsString.
            return QueryWithRowMapperDelegate(
                CommandType.Text,
                CommandText,
                (dataReader, rowNum) =>
                {
                    var dbDocumentReferenceType = new DbDocumentReferenceType();
                    dbDocumentReferenceType.ID = Util.GetIDAsString(dataReader, 0);
                    dbDocumentReferenceType.Name = Util.GetString(dataReader, 1, "").Trim();
                    dbDocumentReferenceType.DisplayName = Util.GetString(dataReader, 2, "");
                    // IsPart starts as true and is overwritten only when ISPART is not null, so a
                    // null ISPART reads back as true.
                    dbDocumentReferenceType.IsPart = true;
                    if (!dataReader.IsDBNull(3))
                    {
                        dbDocumentReferenceType.IsPart = Util.GetBoolean(dataReader, 3);
                    }
                    return dbDocumentReferenceType;
                }).ToList();
        }

        protected override List<DbObjectTagReferenceType> GetObjectTagReferenceTypesCore()
        {
            const string CommandText = "SELECT ID, NAME, DISPLAYNAME FROM OBJECTTAGREFERENCETYPE";
            // These rows have the same shape as document reference types but no ISPART column.
            return QueryWithRowMapperDelegate(
                CommandType.Text,
                CommandText,
                (dataReader, rowNum) => new DbObjectTagReferenceType()
                {
                    ID = Util.GetIDAsString(dataReader, 0),
                    Name = Util.GetString(dataReader, 1, "").Trim(),
                    DisplayName = Util.GetString(dataReader, 2, "")
                }).ToList();
        }

        protected override List<string> GetIndexNamesCore(string tableName, string indexNameTemplate)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            dbParams.AddWithValue("p1", tableName);
            // The trailing % turns the template into a prefix match, for example "I_MANAGED"
            // matches I_MANAGED_1_Doc.
            dbParams.AddWithValue("p2", string.Format("{0}%", indexNameTemplate));

            // OBJECT_ID returns NULL for an unknown table name, so the query then matches no rows
            // and the list comes back empty.
            var cmdText = " SELECT i.name FROM sys.indexes i " +
                          " WHERE i.object_id = OBJECT_ID(@p1) AND i.name LIKE @p2 ";

            return QueryWithRowMapperDelegate(
                CommandType.Text,
                cmdText,
                (dataReader, rowNum) => Util.GetString(dataReader, 0, ""),
                dbParams).ToList();
        }

        /// <summary>
        /// For a one-entry index this builds, for example, "CREATE NONCLUSTERED INDEX
        /// I_MANAGED_1_Doc ON DocumentRevision ( colA ) ". The keys of PropertyColums become the
        /// column list in their enumeration order.
        /// </summary>
        protected override void CreateIndexCore(string tableName, IndexDefinition index)
        {
            var cmdText = new StringBuilder();

            // Column names are inserted into the command text as they stand.
            cmdText.AppendFormat("CREATE NONCLUSTERED INDEX {0} ON {1} (", index.Name, tableName);
            cmdText.Append(string.Join(", ", index.PropertyColums.Select(p => p.Key).ToArray()));
            cmdText.Append(" ) ");

            ExecuteNonQuery(CommandType.Text, cmdText.ToString());
        }

        protected override void RemoveIndexCore(string tableName, string indexName)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            dbParams.AddWithValue("p0", indexName);
            dbParams.AddWithValue("p1", tableName);

            // The index is dropped only if it exists.
            var cmdText = " IF EXISTS (SELECT 1 FROM sys.indexes WHERE object_id = OBJECT_ID(@p1) AND name = @p0) " +
                          " DROP INDEX [" + indexName + "] ON [" + tableName + "]";

            // The parameters are used only in the existence test. The DROP itself uses the
            // bracketed names built into the text, because T-SQL does not accept parameters in
            // place of object names.
            ExecuteNonQuery(CommandType.Text, cmdText, dbParams);
        }

        /// <summary>
        /// Both names are wrapped in brackets, so names with spaces or reserved words still parse.
        /// </summary>
        protected override void RefreshIndexCore(string tableName, string indexName)
        {
            // Reorganizing compacts the index pages and reclaims scattered free space.
            var cmdText = string.Format("ALTER INDEX [{0}] ON [{1}] REORGANIZE", indexName, tableName);

            ExecuteNonQuery(CommandType.Text, cmdText);
        }

        protected override string CreateDocumentPropertySetCore(PropertySet propertySet)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            // The INSERT and the SET run in one batch, so SCOPE_IDENTITY returns the ID created by
            // this INSERT. The output parameter carries that ID back, and it is returned as a
            // string.
            var id = dbParams.AddOut("pid", DbType.Int32);
            dbParams.AddWithValue("propsetname", propertySet.Name);
            string sqlCmd = "INSERT INTO DOCUMENTPROPERTYSET (NAME) VALUES (@propsetname) ; SET @pid = SCOPE_IDENTITY()";

            ExecuteNonQuery(CommandType.Text, sqlCmd, dbParams);
            // When CreateDocumentPropertyCore has to create a set, it parses the string returned
            // here with Int32.Parse.
            return Convert.ToString(id.Value);
        }

        /// <summary>
        /// The steps run in a fixed order: resolve or create the property set, reject a duplicate
        /// name, work out the column name and stored flags, reject a long name, insert the
        /// DOCUMENTPROPERTY row, and only then alter the table and refresh the view.
        /// </summary>
        protected override void CreateDocumentPropertyCore(PropertyDefinition propertyDefinition)
        {
            var docPropSetID = 0;

            // This check comes first because the next step reads PropertySet.Name to look up the
            // set.
            if (propertyDefinition.PropertySet == null)
            {
                throw new ArgumentNullException("Property set is null.");
            }

            // need to see if the property set exists, if not create one
            var docPropSet = GetDocumentPropertySet(propertyDefinition.PropertySet.Name);
            // A name with no existing set creates a new one and uses its new ID. Otherwise the
            // stored ID string is parsed, and a non-numeric ID makes Int32.Parse throw
            // FormatException.
            if (docPropSet == null)
            {
                // this is a new property set
                docPropSet = new DbPropertySet();
                docPropSet.Name = propertyDefinition.PropertySet.Name;

                // add the property set
                docPropSetID = Int32.Parse(CreateDocumentPropertySet(docPropSet));
            }
            else
            {
                // this is existing property set
                docPropSetID = Int32.Parse(docPropSet.ID);
            }

            // Two lists are read. The definitions taken from the database drive the duplicate
            // test, and the GetDocumentPropertyDefinitions list is what
            // GetUniqueDocumentPropertyColumnName checks new column names against.
            var propertyDefinitionsFromDb = GetDocumentPropertyDefinitionsFromDb();
            var propertyDefinitions = GetDocumentPropertyDefinitions();

            // When IsValidProperty returns true, the name was found among the stored definitions,
            // and the property is rejected as a duplicate.
            if (Validator.IsValidProperty(propertyDefinition.Name, propertyDefinitionsFromDb))
            {
                throw new ArgumentException(string.Format("Property {0} already exists.",
                                                           propertyDefinition.Name));
            }

            DbParameterCollection dbParams = CreateDbParameters();

            // Document-typed properties get an empty column name because no column is added for
            // them below. Every other type gets a column name chosen by
            // GetUniqueDocumentPropertyColumnName.
            var columnName = propertyDefinition.DataType == DataType.Document
                                ? string.Empty
                                : GetUniqueDocumentPropertyColumnName(propertyDefinitions,
                                                                        propertyDefinition);
            var dataType = propertyDefinition.DataType.ToString();
            // Only strings keep a length. For every other type, Length is set to 0 on the caller's
            // own object, so both the stored LENGTH and the later column definition see 0.
            if (propertyDefinition.DataType != DataType.String)
            {
                propertyDefinition.Length = 0;
            }
            var indexed = propertyDefinition.IsIndexed;

            // inFullText is true only when SupportsTextSearch accepts the property and
            // IncludeInFullTextIndex is set. For example, a property that asks to be included but
            // fails SupportsTextSearch stores false.
            var inFullText = PropertyDefinition.SupportsTextSearch(propertyDefinition)
                ? propertyDefinition.IncludeInFullTextIndex
                : false;

            var type = propertyDefinition.PropertyType;

            // The length check runs before the insert, so an over-long name never reaches
            // DOCUMENTPROPERTY.
            if (propertyDefinition.Name.Length > MINIMUMSTRINGLENGTH)
            {
                throw new ArgumentException(string.Format("Property name {0} is too long.", propertyDefinition.Name));
            }
            //add values for insert parameters
            dbParams.AddWithValue("nameParameter", propertyDefinition.Name);
            dbParams.AddWithValue("displayNameParameter", propertyDefinition.DisplayName);
            dbParams.AddWithValue("columnNameParameter", columnName);
            dbParams.AddWithValue("dataTypeParameter", dataType);
            dbParams.AddWithValue("indexedParameter", indexed );
            dbParams.AddWithValue("propertySetIDParameter", docPropSetID);
            dbParams.AddWithValue("length", propertyDefinition.Length );
            // HASLOOKUPINDEX is always written as false for a new property.
            dbParams.AddWithValue("inindextable", false);
            dbParams.AddWithValue("inFullText", inFullText);
            // PROPERTYTYPE is stored as the integer value of the PropertyType enum.
            dbParams.AddWithValue("ptype", (int)type);

            string sqlCmd =
                "INSERT INTO DOCUMENTPROPERTY (NAME,DOCUMENTPROPERTYSETID,DISPLAYNAME,COLUMNNAME,DATATYPE,INDEXED,LENGTH,HASLOOKUPINDEX,INFULLTEXT,PROPERTYTYPE) " +
                " VALUES (@nameParameter,@propertySetIDParameter,@displayNameParameter,@columnNameParameter,@dataTypeParameter,@indexedParameter,@length,@inindextable,@inFullText,@ptype)";

            // If this insert throws, the column and view steps below are never reached.
            ExecuteNonQuery(CommandType.Text, sqlCmd, dbParams);

            // if we need to, add property column to the doc document table
            if ((propertyDefinition.PropertyType == PropertyType.Regular) &&
                (propertyDefinition.DataType != DataType.Document))   // Don't create any new column for an already existing document property, in the Document table.
            {
                // Only regular, non-document properties get a physical column; lookup and other
                // property types are recorded in DOCUMENTPROPERTY alone.
                sqlCmd = GetCreateDocumentPropertyColumnCommandText("DocumentRevision", columnName, propertyDefinition);
                ExecuteNonQuery(CommandType.Text, sqlCmd);
                // now create or update the view
                sqlCmd = "EXEC DocumentViewCreateOrUpdate";

                // DocumentViewCreateOrUpdate runs after the ALTER TABLE, so it sees the table with
                // the new column already in place.
                ExecuteNonQuery(CommandType.Text, sqlCmd);
            }

        }

        protected override string CreateObjectTagPropertySetCore(PropertySet propertySet)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            var id = dbParams.AddOut("pid", DbType.Int32);
            dbParams.AddWithValue("propsetname", propertySet.Name);
            // Same pattern as the document property set: the INSERT and SCOPE_IDENTITY run in one
            // batch, and the new ID is returned as a string.
            string sqlCmd = "INSERT INTO OBJECTTAGPROPERTYSET (NAME) VALUES (@propsetname) ; SET @pid = SCOPE_IDENTITY() ";

            ExecuteNonQuery(CommandType.Text, sqlCmd, dbParams);
            return Convert.ToString(id.Value);
        }

        protected override string CreateAreaPropertySetCore(PropertySet propertySet)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            var id = dbParams.AddOut("pid", DbType.Int32);
            dbParams.AddWithValue("propsetname", propertySet.Name);
            // Same pattern, for AREAPROPERTYSET.
            string sqlCmd = "INSERT INTO AREAPROPERTYSET (NAME) VALUES (@propsetname) ; SET @pid = SCOPE_IDENTITY() ";

            ExecuteNonQuery(CommandType.Text, sqlCmd, dbParams);
            return Convert.ToString(id.Value);
        }

        /// <summary>
        /// Mirrors CreateDocumentPropertyCore for object tags with the same checks in the same
        /// order. It writes OBJECTTAGPROPERTY, adds the column to ObjectTagRevisionCustomTableName
        /// and runs ObjectTagViewCreateOrUpdate.
        /// </summary>
        protected override void CreateObjectTagPropertyCore(PropertyDefinition propertyDefinition)
        {
            var tgPropSetID = 0;

            if (propertyDefinition.PropertySet == null)
            {
                throw new ArgumentNullException("Property set is null.");
            }

            // need to see if the property set exists, if not create one
            var tgPropSet = GetObjectTagPropertySet(propertyDefinition.PropertySet.Name);
            if (tgPropSet == null)
            {
                // this is a new property set
                tgPropSet = new DbPropertySet();
                tgPropSet.Name = propertyDefinition.PropertySet.Name;

                // add the property set
                tgPropSetID = Int32.Parse(CreateObjectTagPropertySet(tgPropSet));
            }
            else
            {
                // this is an existing property set
                tgPropSetID = Int32.Parse(tgPropSet.ID);
            }


            // The database list decides whether the name is a duplicate; the second list is handed
            // to GetUniqueObjectTagPropertyColumnName.
            var propertyDefinitionsFromDb = GetObjectTagPropertyDefinitionsFromDb();
            var propertyDefinitions = GetObjectTagPropertyDefinitions();

            if (Validator.IsValidProperty(propertyDefinition.Name, propertyDefinitionsFromDb))
            {
                throw new ArgumentException(string.Format("Property {0} already exists.", propertyDefinition.Name));
            }

            DbParameterCollection dbParams = CreateDbParameters();

            var columnName = propertyDefinition.DataType == DataType.Document
                                 ? string.Empty
                                 : GetUniqueObjectTagPropertyColumnName(propertyDefinitions, propertyDefinition);
            var dataType = propertyDefinition.DataType.ToString();
            if (propertyDefinition.DataType != DataType.String)
            {
                // As for documents, every non-string type is stored with Length 0, and the change
                // is made on the passed definition.
                propertyDefinition.Length = 0;
            }
            var indexed = propertyDefinition.IsIndexed;

            var inFullText = PropertyDefinition.SupportsTextSearch(propertyDefinition)
                                 ? propertyDefinition.IncludeInFullTextIndex
                                 : false;

            var type = propertyDefinition.PropertyType;


            if (propertyDefinition.Name.Length > MINIMUMSTRINGLENGTH)
            {
                throw new ArgumentException(string.Format("Property name {0} is too long.", propertyDefinition.Name));
            }
            //add values for insert parameters
            dbParams.AddWithValue("nameParameter", propertyDefinition.Name);
            dbParams.AddWithValue("displayNameParameter", propertyDefinition.DisplayName);
            dbParams.AddWithValue("columnNameParameter", columnName);
            dbParams.AddWithValue("dataTypeParameter", dataType);
            dbParams.AddWithValue("indexedParameter", indexed);
            dbParams.AddWithValue("propertySetIDParameter", tgPropSetID);
            dbParams.AddWithValue("length", propertyDefinition.Length);
            dbParams.AddWithValue("inindextable", false);
            dbParams.AddWithValue("inFullText", inFullText);
            dbParams.AddWithValue("ptype", (int)type);
            
            var sqlCmd =
                "INSERT INTO OBJECTTAGPROPERTY (NAME,OBJECTTAGPROPERTYSETID,DISPLAYNAME,COLUMNNAME,DATATYPE,INDEXED,LENGTH,HASLOOKUPINDEX,INFULLTEXT,PROPERTYTYPE) " +
                " VALUES (@nameParameter,@propertySetIDParameter,@displayNameParameter,@columnNameParameter,@dataTypeParameter,@indexedParameter,@length,@inindextable,@inFullText,@ptype)";

            ExecuteNonQuery(CommandType.Text, sqlCmd, dbParams);

            // if we need to, add property column to the doc object table
            if ((propertyDefinition.PropertyType == PropertyType.Regular) && (propertyDefinition.DataType != DataType.Document))   // Don't create any new column for an already existing document property, in the Document table.
            {
                // The tableName argument here is "ObjectTagRevision", but the generated text takes
                // its table from ObjectTagRevisionCustomTableName.
                sqlCmd = GetCreateObjectTagPropertyColumnCommandText("ObjectTagRevision", columnName, propertyDefinition);
                ExecuteNonQuery(CommandType.Text, sqlCmd);
                // now create or update the view
                sqlCmd = "EXEC ObjectTagViewCreateOrUpdate";

                ExecuteNonQuery(CommandType.Text, sqlCmd);
            }

        }

        /// <summary>
        /// This is the area version of property creation. One list, from
        /// GetAreaPropertyDefinitions, serves both the duplicate test and GetUniquePDefColumnName.
        /// No full-text flag is computed, and HASLOOKUPINDEX and INFULLTEXT are written as literal
        /// 0.
        /// </summary>
        protected override void CreateAreaPropertyCore(PropertyDefinition propertyDefinition)
        {
            string reposName = Util.RepositoryName;
            var areaPropSetID = 0;

            if (propertyDefinition.PropertySet == null)
            {
                throw new ArgumentNullException("Property set is null.");
            }

            // need to see if the property set exists, if not create one
            var areaPropSet = GetAreaPropertySet(propertyDefinition.PropertySet.Name);
            if (areaPropSet == null)
            {
                // this is a new property set
                areaPropSet = new DbPropertySet();
                areaPropSet.Name = propertyDefinition.PropertySet.Name;

                // add the property set
                areaPropSetID = Int32.Parse(CreateAreaPropertySet(areaPropSet));
            }
            else
            {
                // this is existing property set
                areaPropSetID = Int32.Parse(areaPropSet.ID);
            }

            var propertyDefinitions = GetAreaPropertyDefinitions();

            if (Validator.IsValidProperty(propertyDefinition.Name, propertyDefinitions))
            {
                throw new ArgumentException(string.Format("Property {0} already exists.",
                                                           propertyDefinition.Name));
            }

            DbParameterCollection dbParams = CreateDbParameters();

            // As for the other kinds, document-typed area properties get an empty column name and
            // no column.
            var columnName = propertyDefinition.DataType == DataType.Document
                             ? string.Empty
                             : GetUniquePDefColumnName(propertyDefinition, propertyDefinitions);
            var dataType = propertyDefinition.DataType.ToString();
            if (propertyDefinition.DataType != DataType.String)
            {
                propertyDefinition.Length = 0;
            }
            var indexed = propertyDefinition.IsIndexed;
            var type = propertyDefinition.PropertyType;

            // 255 characters pass and 256 throw; the set may already have been resolved or created
            // by this point.
            if (propertyDefinition.Name.Length > MINIMUMSTRINGLENGTH)
            {
                throw new ArgumentException(string.Format("Property name {0} is too long.", propertyDefinition.Name));
            }
            //add values for insert parameters
            dbParams.AddWithValue("nameParameter", propertyDefinition.Name);
            dbParams.AddWithValue("displayNameParameter", propertyDefinition.DisplayName);
            dbParams.AddWithValue("columnNameParameter", columnName);
            dbParams.AddWithValue("dataTypeParameter", dataType);
            dbParams.AddWithValue("indexedParameter", indexed);
            dbParams.AddWithValue("propertySetIDParameter", areaPropSetID);
            dbParams.AddWithValue("length", propertyDefinition.Length);
            dbParams.AddWithValue("ptype", (int)type);
            
            string sqlCmd =
                "INSERT INTO AREAPROPERTY (NAME,AREAPROPERTYSETID,DISPLAYNAME,COLUMNNAME,DATATYPE,INDEXED,LENGTH,PROPERTYTYPE,HASLOOKUPINDEX,INFULLTEXT) " +
                " VALUES (@nameParameter,@propertySetIDParameter,@displayNameParameter,@columnNameParameter,@dataTypeParameter,@indexedParameter,@length,@ptype,0,0)";

            ExecuteNonQuery(CommandType.Text, sqlCmd, dbParams);

            // if we need to, add property column to the doc object table
            if ((propertyDefinition.PropertyType == PropertyType.Regular) && (propertyDefinition.DataType != DataType.Document))
            {
                // create the column in the revisison table
                sqlCmd = GetCreateAreaPropertyColumnCommandText(string.Empty, columnName, propertyDefinition);

                // The column is added to AreaRevisionCustomTableName, which is the Area table
                // itself. No view procedure runs afterwards, unlike for documents and object tags.
                ExecuteNonQuery(CommandType.Text, sqlCmd);
            }
        }

        /// <summary>
        /// Checks run in order: a duplicate name against GetAllDocumentTypes, then the name length,
        /// then the group ID, and only then the single INSERT.
        /// </summary>
        protected override void CreateDocumentTypeCore(DocumentType docType)
        {
            // check to see if the doc type already exists
            if (Validator.IsValidDocumentType(docType.Name, GetAllDocumentTypes()))
            {
                throw new ArgumentException(string.Format("Document type {0} already exists.", docType.Name));
            }

            DbParameterCollection dbParams = CreateDbParameters();

            if (docType.Name.Length > MINIMUMSTRINGLENGTH)
            {
                throw new ArgumentException(string.Format("Document type name {0} is too long.", docType.Name));
            }


            // The group is resolved only after both checks pass, so a rejected document type never
            // reaches EnsureDocumentTypeGroupExistance.
            var groupId = this.EnsureDocumentTypeGroupExistance(docType);

            //add values for insert parameters
            dbParams.AddWithValue("nameParameter", docType.Name);
            dbParams.AddWithValue("displayNameParameter", docType.DisplayName);
            dbParams.AddWithValue("groupIDParameter", groupId);

            const string sqlCmdText =
                    "INSERT INTO DOCUMENTTYPE (NAME,DISPLAYNAME,DocumentTypeGroupID) " +
                    "VALUES (@nameParameter,@displayNameParameter,@groupIDParameter)";

            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
        }

        protected override int GetDocumentTypeGroupIDCore(string groupName)
        {

            DbParameterCollection dbParams = CreateDbParameters();
            dbParams.AddWithValue("name", groupName);

            var retObj = ExecuteScalar(
                CommandType.Text,
                "SELECT ID FROM DOCUMENTTYPEGROUP WHERE NAME = @name",
                dbParams);

            // A null scalar, or one that does not parse as an integer, gives 0. The initial -1 is
            // overwritten by TryParse and is never returned.
            var retValue = -1;
            if ((retObj == null) || (!Int32.TryParse(retObj.ToString(), out retValue)))
                return 0;

            return retValue;
        }

        /// <summary>
        /// Inserts a group and reads its new ID from the SCOPE_IDENTITY output parameter. A null or
        /// non-integer output value gives 0, the same value the group lookup returns when nothing
        /// is found.
        /// </summary>
        protected override int CreateDocumentTypeGroupCore(string groupName, string displayName)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            dbParams.AddWithValue("paramGroupName", groupName);
            dbParams.AddWithValue("paramGroupDisplayName", displayName);
            var pid = dbParams.AddOut("pid", DbType.Int32);

            // The output parameter's own ParameterName is built into the SET, so the text uses
            // exactly the name the collection gave the parameter.
            var sqlCmdText =
                   "INSERT INTO DOCUMENTTYPEGROUP (NAME,DISPLAYNAME) " +
                    "VALUES (@paramGroupName,@paramGroupDisplayName) " +
                    " ; SET " + (pid.ParameterName) + " = SCOPE_IDENTITY() ";

            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
            var retObj = pid.Value;

            var retValue = -1;
            if ((retObj == null) || (!Int32.TryParse(retObj.ToString(), out retValue)))
                return 0;

            return retValue;
        }

        protected override void CreateObjectTagTypeCore(ObjectTagType tagType)
        {
            // check to see if the tag type already exists
            if (Validator.IsValidObjectTagType(tagType.Name, GetAllObjectTagTypes()))
            {
                throw new ArgumentException(string.Format("Tag type {0} already exists.", tagType.Name));
            }

            DbParameterCollection dbParams = CreateDbParameters();

            if (tagType.Name.Length > MINIMUMSTRINGLENGTH)
            {
                throw new ArgumentException(string.Format("Tag type name {0} is too long.", tagType.Name));
            }
            // The group is resolved only after the duplicate and length checks pass. The name and
            // display name parameters are then typed explicitly as DbType.String.
            int groupId = this.EnsureObjectTagTypeGroupExistance(tagType);
            //add values for insert parameters
            dbParams.Add("p0", DbType.String).Value = tagType.Name;
            dbParams.Add("p1", DbType.String).Value = tagType.DisplayName;
            dbParams.AddWithValue("p2", groupId);

            string sqlCmd = "INSERT INTO OBJECTTAGTYPE (NAME,DISPLAYNAME,OBJECTTAGTYPEGGROUPID) VALUES (@p0,@p1,@p2)";

            ExecuteNonQuery(CommandType.Text, sqlCmd, dbParams);
        }

        /// <summary>
        /// Returns the new area type's ID. isProject is stored in ISPROJECT and read back by
        /// GetAllAreaTypesCore.
        /// </summary>
        protected override int CreateAreaTypeCore(AreaType areaType, bool isProject)
        {
            // check to see if the tag type already exists
            if (Validator.IsValidAreaType(areaType.Name, GetAllAreaTypes()))
            {
                throw new ArgumentException(string.Format("Area type {0} already exists.", areaType.Name));
            }

            // uses named parameters
            DbParameterCollection dbParams = CreateDbParameters();

            if (areaType.Name.Length > MINIMUMSTRINGLENGTH)
            {
                throw new ArgumentException(string.Format("Area type name {0} is too long.", areaType.Name));
            }
            //add values for insert parameters
            dbParams.AddWithValue("p0", areaType.Name);
            dbParams.AddWithValue("p1", areaType.DisplayName);
            dbParams.AddWithValue("isproject", isProject);

            var pid = dbParams.AddOut("pid", DbType.Int32);

            var sqlCmdText =
                    "INSERT INTO AREATYPE (NAME,DISPLAYNAME,ISPROJECT) " +
                    "VALUES (@p0,@p1,@isproject) " +
                    " ; SET " + (pid.ParameterName) + " = SCOPE_IDENTITY() ";

            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
            // Convert.ToInt32 turns a null value into 0 and throws on DBNull.
            return Convert.ToInt32(pid.Value);
        }

        protected override int GetObjectTagTypeGroupIDCore(string groupName)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            dbParams.AddWithValue("name", groupName);

            // This is the same lookup as GetDocumentTypeGroupIDCore, run against
            // OBJECTTAGTYPEGROUP: it returns 0 when nothing usable comes back.
            var retObj = ExecuteScalar(
                CommandType.Text,
                "SELECT ID FROM OBJECTTAGTYPEGROUP WHERE NAME = @name",
                dbParams);

            var retValue = -1;
            if ((retObj == null) || (!Int32.TryParse(retObj.ToString(), out retValue)))
                return 0;

            return retValue;
        }

        protected override int CreateObjectTagTypeGroupCore(string groupName, string displayName)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            dbParams.AddWithValue("paramGroupName", groupName);
            dbParams.AddWithValue("paramGroupDisplayName", displayName);
            var pid = dbParams.AddOut("pid", DbType.Int32);

            var sqlCmdText =
                    "INSERT INTO OBJECTTAGTYPEGROUP (NAME,DISPLAYNAME) " +
                    "VALUES (@paramGroupName,@paramGroupDisplayName) " +
                    " ; SET " + (pid.ParameterName) + " = SCOPE_IDENTITY() ";


            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
            // Unlike CreateDocumentTypeGroupCore, the output value goes straight through
            // Convert.ToInt32 with no TryParse fallback.
            return Convert.ToInt32(pid.Value);
        }

        protected override void CreateDocumentReferenceTypeCore(DocumentReferenceType refType)
        {

            // check to see if the reference type already exists
            if (Validator.IsValidDocumentReferenceType(refType.Name, GetAllDocumentReferenceTypes()))
            {
                // A duplicate here throws InvalidOperationException, while the other create
                // methods in this class throw ArgumentException, so callers that catch these
                // errors must allow for both types.
                throw new InvalidOperationException(string.Format("The given document reference type '{0}' is already exists in the repository.", refType.Name));
            }

            // uses named parameters
            DbParameterCollection dbParams = CreateDbParameters();

            if (refType.Name.Length > MINIMUMSTRINGLENGTH)
            {
                throw new ArgumentException(string.Format("Reference name {0} is too long.", refType.Name));
            }
            //add values for insert parameters
            dbParams.AddWithValue("nameParameter", refType.Name);
            dbParams.AddWithValue("displayNameParameter", refType.DisplayName);
            // ISPART stores IsPart; GetDocumentReferenceTypesCore reads it back and treats null as
            // true.
            dbParams.AddWithValue("isPartParamter", refType.IsPart);


            const string sqlCmdText = "INSERT INTO DOCUMENTREFERENCETYPE (NAME,DISPLAYNAME,ISPART) VALUES (@nameParameter,@displayNameParameter,@isPartParamter)";

            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
        }

        protected override void CreateObjectTagReferenceTypeCore(ObjectTagReferenceType refType)
        {
            // check to see if the doc type already exists
            if (Validator.IsValidObjectTagReferenceType(refType.Name, GetAllObjectTagReferenceTypes()))
            {
                // The duplicate test runs against GetAllObjectTagReferenceTypes before the length
                // check.
                throw new ArgumentException(string.Format("Reference type {0} already exists.", refType.Name));
            }

            // uses named parameters
            DbParameterCollection dbParams = CreateDbParameters();

            if (refType.Name.Length > MINIMUMSTRINGLENGTH)
            {
                throw new ArgumentException(string.Format("Reference type {0} is too long.", refType.Name));
            }
            //add values for insert parameters
            dbParams.AddWithValue("nameParameter", refType.Name);
            dbParams.AddWithValue("displayNameParameter", refType.DisplayName);

            string sqlCmdText =
                    "INSERT INTO OBJECTTAGREFERENCETYPE (NAME,DISPLAYNAME) " +
                    "VALUES (@nameParameter,@displayNameParameter)";

            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
        }

        protected override void UpdateDocumentReferenceTypeCore(DocumentReferenceType referenceType)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            // Util.Var builds each parameter name, and the same calls fill the format slots, so
            // the text and the collection always agree on names. Note the slot order: {1} is the
            // Name filter and {2} is the ISPART value.
            dbParams.AddWithValue(Util.Var("p0"), referenceType.DisplayName);
            dbParams.AddWithValue(Util.Var("p1"), referenceType.Name);
            dbParams.AddWithValue(Util.Var("p2"), referenceType.IsPart);

            string sqlCmdText = string.Format(
                   " UPDATE DocumentReferenceType SET DisplayName = {0}, ISPART = {2} WHERE (Name = {1}) ",
                   Util.Var("p0"), Util.Var("p1"), Util.Var("p2"));

            // Rows are matched by Name. A name with no matching row changes nothing, and the
            // affected count is not checked.
            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
        }

        protected override void UpdateObjectTagReferenceTypeCore(ObjectTagReferenceType referenceType)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            // Only DisplayName changes; Name is the key used to find the row.
            dbParams.AddWithValue(Util.Var("p0"), referenceType.DisplayName);
            dbParams.AddWithValue(Util.Var("p1"), referenceType.Name);

            string sqlCmdText = string.Format(
                   " UPDATE ObjectTagReferenceType SET DisplayName = {0}  WHERE (Name = {1}) ",
                   Util.Var("p0"), Util.Var("p1"));

            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
        }

        protected override void UpdateDocumentTypeCore(DocumentType docType)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            // This uses the same Util.Var naming as the reference type updates: p0 is the new
            // display name and p1 the Name to match.
            dbParams.AddWithValue(Util.Var("p0"), docType.DisplayName);
            dbParams.AddWithValue(Util.Var("p1"), docType.Name);

            string sqlCmdText = string.Format(
                   " UPDATE DocumentType SET DisplayName = {0} WHERE (Name = {1}) ",
                   Util.Var("p0"), Util.Var("p1"));

            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
        }

        protected override void UpdateObjectTagTypeCore(ObjectTagType objecttagType)
        {
            DbParameterCollection dbParams = CreateDbParameters();
            // Same update as for document types, against ObjectTagType.
            dbParams.AddWithValue(Util.Var("p0"), objecttagType.DisplayName);
            dbParams.AddWithValue(Util.Var("p1"), objecttagType.Name);

            string sqlCmdText = string.Format(
                   " UPDATE ObjectTagType SET DisplayName = {0} WHERE (Name = {1}) ",
                   Util.Var("p0"), Util.Var("p1"));

            ExecuteNonQuery(CommandType.Text, sqlCmdText, dbParams);
        }

        /// <summary>
        /// These table names feed the ALTER TABLE text builders, the index drops and the
        /// re-indexing list below.
        /// </summary>
        protected override string DocumentRevisionCustomTableName
        {
            get
            {
                return "DocumentRevision";
            }
        }

        protected override string DocumentPropertyTableName
        {
            get
            {
                return "DocumentProperty";
            }
        }
        protected override string ObjectTagRevisionCustomTableName
        {
            get
            {
                return "ObjectTagRevision";
            }
        }

        /// <summary>
        /// Area custom columns live on the Area table itself rather than on a separate revision
        /// table.
        /// </summary>
        protected override string AreaRevisionCustomTableName
        {
            get
            {
                return "Area";
            }
        }

        protected override string ObjectTagPropertyTableName
        {
            get
            {
                return "ObjectTagProperty";
            }
        }

        protected override string AreaPropertyTableName
        {
            get
            {
                return "AreaProperty";
            }
        }


        /// <summary>
        /// Refills DocumentRevisionIndex with one FtiContent row per latest document revision,
        /// built from dr.Filename and the given properties by Util.BuildPropertyFTISelect, and then
        /// starts a full population.
        /// </summary>
        protected override void RebuildDocumentPropertyFTI(List<DbPropertyDefinition> properties)
        {

            //Check the number of records that needs to build the index
            var cmdText = "select count(*) from DocumentRevision";
            // recordCount counts every DocumentRevision row, not only latest revisions, and it
            // alone decides between a single INSERT and batches.
            int recordCount = Convert.ToInt32(ExecuteScalar(CommandType.Text, cmdText));

            //Clear the FTI contents
            cmdText = "delete from DocumentRevisionIndex ";
            // The table is emptied first because the inserts below only add rows and do not
            // replace existing ones.
            ExecuteNonQuery(CommandType.Text, cmdText);

            var selectText = Util.BuildPropertyFTISelect("dr.Filename", properties);
            //Insert only wit less values is we have 10001 or less properties
            if (recordCount < 10001)
            {
                cmdText = string.Format(
                  "  insert into DocumentRevisionIndex (DocumentRevisionId, FtiContent) (Select dr.id, {0} " +
                  " from DocumentRevision dr where dr.islatestrevision = 1) ",
                  selectText);


                ExecuteNonQuery(CommandType.Text, cmdText);
            }
            else
            {
                //Insert in batch to save server memory
                int fromValue = 0;
                int toValue = 10001;
                // Each batch takes the ROW_NUMBER values from fromValue up to toValue minus 1,
                // over latest revisions ordered by id. With recordCount 25000 the windows are
                // [0,10001), [10001,20001) and [20001,30001). Since ROW_NUMBER starts at 1, they
                // hold rows 1-10000, 10001-20000 and 20001-30000, and the loop stops when
                // fromValue reaches 30001.
                while (fromValue < recordCount)
                {
                    cmdText =
                    "  insert into DocumentRevisionIndex (DocumentRevisionId, FtiContent) " +
                    string.Format(" SELECT dr_id, tmpData FROM (", selectText) +
                    string.Format(" SELECT  ROW_NUMBER() OVER (ORDER BY dr.id ASC) AS Rw, dr.id as dr_id, {0} as tmpData", selectText) +
                    " from DocumentRevision dr  where  dr.islatestrevision = 1 " +
                    string.Format(" ) WithRowNumbers WHERE  Rw >= {0} AND Rw < {1} ", Util.Var("fromValue"), Util.Var("toValue"));
                    // The bounds are passed as parameters whose names come from Util.Var, matching
                    // the names built into the WHERE text.
                    var rowBounds = CreateDbParameters();
                    rowBounds.AddWithValue(Util.Var("fromValue"), fromValue);
                    rowBounds.AddWithValue(Util.Var("toValue"), toValue);
                    ExecuteNonQuery(CommandType.Text, cmdText, rowBounds);

                    fromValue = toValue;
                    // After the first window, every later window is exactly 10000 numbers wide.
                    toValue = toValue + 10000;
                }
            }
            // The full-text index is repopulated only after all rows are inserted, so it is built
            // from the finished content table.
            cmdText = "ALTER FULLTEXT INDEX ON DocumentRevisionIndex START FULL POPULATION";
            ExecuteNonQuery(CommandType.Text, cmdText);
        }

        /// <summary>
        /// This is the same rebuild as the document version, for ObjectTagRevisionIndex and
        /// ObjectTagRevision rows.
        /// </summary>
        protected override void RebuildObjectTagPropertyFTI(List<DbPropertyDefinition> properties)
        {

            //Check the number of records that needs to build the index
            var cmdText = "select count(*) from ObjectTagRevision";
            // As for documents, the count covers all ObjectTagRevision rows, while the inserts
            // take only those with islatestrevision = 1.
            int recordCount = Convert.ToInt32(ExecuteScalar(CommandType.Text, cmdText));

            //Clear the FTI contents
            cmdText = "delete from ObjectTagRevisionIndex ";
            ExecuteNonQuery(CommandType.Text, cmdText);

            // Object tag content starts from dr.Name where document content starts from
            // dr.Filename.
            var selectText = Util.BuildPropertyFTISelect("dr.Name", properties);
            //Insert only wit less values is we have 10001 or less properties
            if (recordCount < 10001)
            {
                cmdText = string.Format(
                    "  insert into ObjectTagRevisionIndex (ObjectTagRevisionId, FtiContent) (Select dr.id, {0} " +
                    " from ObjectTagRevision dr where dr.islatestrevision = 1 ) ",
                    selectText);


                ExecuteNonQuery(CommandType.Text, cmdText);
            }
            else
            {
                //Insert in batch to save server memory
                int fromValue = 0;
                int toValue = 10001;
                // The windows follow the same arithmetic as the document rebuild: [0,10001) first,
                // then steps of 10000.
                while (fromValue < recordCount)
                {
                    cmdText =
                    "  insert into ObjectTagRevisionIndex (ObjectTagRevisionId, FtiContent) " +
                    string.Format(" SELECT dr_id, tmpData FROM (", selectText) +
                    string.Format(" SELECT  ROW_NUMBER() OVER (ORDER BY dr.id ASC) AS Rw, dr.id as dr_id, {0} as tmpData", selectText) +
                    " from ObjectTagRevision dr  where dr.islatestrevision = 1 " +
                    string.Format(" ) WithRowNumbers WHERE  Rw >= {0} AND Rw < {1} ", Util.Var("fromValue"), Util.Var("toValue"));
                    var rowBounds = CreateDbParameters();
                    rowBounds.AddWithValue(Util.Var("fromValue"), fromValue);
                    rowBounds.AddWithValue(Util.Var("toValue"), toValue);
                    ExecuteNonQuery(CommandType.Text, cmdText, rowBounds);

                    fromValue = toValue;
                    toValue = toValue + 10000;
                }
            }
            cmdText = "ALTER FULLTEXT INDEX ON ObjectTagRevisionIndex START FULL POPULATION";
            ExecuteNonQuery(CommandType.Text, cmdText);
        }

        /// <summary>
        /// Areas are refilled with a single INSERT, with no row count, no batching and no WHERE
        /// clause, so every Area row gets an AreaIndex row.
        /// </summary>
        protected override void RebuildAreaPropertyFTI(List<DbPropertyDefinition> properties)
        {
            //Clear the FTI contents
            var cmdText = "delete from AreaIndex ";
            ExecuteNonQuery(CommandType.Text, cmdText);

            var selectText = Util.BuildPropertyFTISelect("dr.Name ", properties);

            cmdText = string.Format(
                "  insert into AreaIndex (AreaId, FtiContent) (Select dr.id, {0} from Area dr ) ",
                 selectText);

            ExecuteNonQuery(CommandType.Text, cmdText);

            cmdText = "ALTER FULLTEXT INDEX ON AreaIndex START FULL POPULATION";
            ExecuteNonQuery(CommandType.Text, cmdText);
        }

        /// <summary>
        /// Rows read into each result table of the query console; the rest are skipped.
        /// </summary>
        private const int MaxQueryResultRows = 1000;

        /// <summary>
        /// Lists the tables, views, procedures, triggers and functions of the repository database,
        /// leaving out those SQL Server ships.
        /// </summary>
        protected override List<DbItemDto> GetDatabaseObjectsCore()
        {
            // The type codes are U for table, V for view, P for procedure, TR for trigger, and FN,
            // IF and TF for the function kinds; rows are ordered by type and then name.
            const string commandText = "SELECT object_id, name, type FROM sys.objects " +
                                       " WHERE is_ms_shipped = 0 AND type IN ('U','V','P','TR','FN','IF','TF') ORDER BY type, name";

            // The repository name is read once, outside the row mapper, so every row carries the
            // same name.
            string repositoryName = Context.Repository.Name;
            return QueryWithRowMapperDelegate(
                CommandType.Text,
                commandText,
                (dataReader, rowNum) => new DbItemDto()
                {
                    RepositoryName = repositoryName,
                    Category = FenveTor.EnterpriseService.Contracts.DataContracts.Configurations.DbProviderCategory.SqlServer,
                    ID = Util.GetInt32(dataReader, 0, -1).ToString(),
                    Title = Util.GetString(dataReader, 1, ""),
                    Type = ToDbObjectType(Util.GetString(dataReader, 2, "").Trim())
                }).ToList();
        }

        /// <summary>
        /// sys.objects.type is char(2), so one-letter codes arrive padded (for example "U ") and
        /// the caller trims them before matching. FN, IF, TF and any other code all map to
        /// Function.
        /// </summary>
        private static DbObjectType ToDbObjectType(string sysObjectType)
        {
            switch (sysObjectType)
            {
                case "U": return DbObjectType.Table;
                case "V": return DbObjectType.View;
                case "P": return DbObjectType.StoreProcedure;
                case "TR": return DbObjectType.Trigger;
                default: return DbObjectType.Function;
            }
        }

        /// <summary>
        /// Runs the query text as one batch in the caller's transaction. Each result set becomes a
        /// table of at most MaxQueryResultRows rows; a batch without result sets gives one result
        /// with the number of rows it changed. The transaction is committed only when asked.
        /// </summary>
        protected override List<QueryResult> ExecuteQueriesCore(string queryText, bool commit)
        {
            var results = new List<QueryResult>();
            using (IDbCommand command = Util.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = queryText;
                int recordsAffected;
                using (IDataReader dataReader = command.ExecuteReader())
                {
                    // The do/while handles the first result set before NextResult is called. The
                    // continue for a result without columns jumps to the while test, so NextResult
                    // still moves past it.
                    do
                    {
                        if (dataReader.FieldCount == 0)
                            continue;

                        var table = new DataTable();
                        for (int i = 0; i < dataReader.FieldCount; i++)
                        {
                            string name = dataReader.GetName(i);
                            // Unnamed or repeated columns get the table's own ColumnN names.
                            table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? null : name, dataReader.GetFieldType(i));
                        }

                        var result = new QueryResult { Table = table };
                        // The values array is reused for every row; Rows.Add copies its contents
                        // into a new DataRow each time.
                        var values = new object[dataReader.FieldCount];
                        while (dataReader.Read())
                        {
                            // The limit is checked before any values are read. The row that would
                            // be number 1001 sets SkippedMoreRows and ends the loop, leaving the
                            // rest of that result set unread, and NextResult then moves on.
                            if (table.Rows.Count == MaxQueryResultRows)
                            {
                                result.SkippedMoreRows = true;
                                break;
                            }
                            dataReader.GetValues(values);
                            table.Rows.Add(values);
                        }
                        // AffectedRecords holds the number of rows kept, at most
                        // MaxQueryResultRows, not the number the server produced.
                        result.AffectedRecords = table.Rows.Count;
                        results.Add(result);
                    }
                    while (dataReader.NextResult());

                    dataReader.Close();
                    // RecordsAffected is read after Close because its total for the batch is only
                    // final once the reader is closed.
                    recordsAffected = dataReader.RecordsAffected;
                }

                // Only a batch with no result set at all reports recordsAffected. For example, a
                // lone UPDATE of 3 rows gives one QueryResult with AffectedRecords 3 and no Table.
                if (results.Count == 0)
                    results.Add(new QueryResult { AffectedRecords = recordsAffected });
            }

            // If the ambient transaction properties are not a DbWrappedTransactionBase, the
            // null-conditional call skips the commit without raising an error.
            if (commit)
                (Util.TransactionManager.AmbientTransactionProperties as FenveTor.ExplorerServer.Data.Transactions.DbWrappedTransactionBase)?.Commit();

            return results;
        }

        /// <summary>
        /// Drops every index on the document revision table whose name starts with I_MANAGED, the
        /// prefix that RebuildPropertyIndexesCore gives its indexes.
        /// </summary>
        protected override void DropAllDocumentPropertyIndexesCore()
        {
            //Drop all managed indexes
            foreach (string indexName in GetIndexNames(DocumentRevisionCustomTableName, "I_MANAGED"))
            {
                RemoveIndex(DocumentRevisionCustomTableName, indexName);
            }
        }

        /// <summary>
        /// This is the same drop for the object tag revision table.
        /// </summary>
        protected override void DropAllObjectTagPropertyIndexesCore()
        {
            //Drop all managed indexes
            foreach (string indexName in GetIndexNames(ObjectTagRevisionCustomTableName, "I_MANAGED"))
            {
                RemoveIndex(ObjectTagRevisionCustomTableName, indexName);
            }
        }

        /// <summary>
        /// Both input lists are changed in place. indexProperties loses names also found in
        /// selectionProperties (compared case-insensitively) and all lookups, selectionProperties
        /// loses its lookups, and the selection entries are then appended to indexProperties, which
        /// is returned.
        /// </summary>
        protected override List<DbPropertyDefinition> RebuildPropertyIndexesCore(BusinessObjectCategory mode, List<DbPropertyDefinition> selectionProperties,
            List<DbPropertyDefinition> indexProperties, string tableName, string propertyTableName, DbPropertyDefinitionCollection allProperties)
        {

            // remove sys properties
            indexProperties.RemoveAll(p => selectionProperties.Count(q => q.Name.Equals(p.Name, StringComparison.OrdinalIgnoreCase)) > 0);

            //Remove all lookups from properties group, this properties group does not support indexing
            indexProperties.RemoveAll(p => p.PropertyType == PropertyType.Lookup);
            // Lookups are removed from both lists before CheckIndexingSupport runs, so they are
            // never checked or indexed.
            selectionProperties.RemoveAll(p => p.PropertyType == PropertyType.Lookup);

            //Check required for each property to be indexable
            this.CheckIndexingSupport(indexProperties);
            this.CheckIndexingSupport(selectionProperties);

            var missingIndexes = new List<IndexDefinition>();

            // Selection properties are added after the others, so their indexes get the higher
            // numbers. The name-based removal above keeps one property from being listed twice.
            indexProperties.AddRange(selectionProperties);

            var indexWithIndex = 0;

            IndexDefinition index = null;

            foreach (var dbPropertyDefinition in new List<DbPropertyDefinition>(indexProperties))
            {
                index = new IndexDefinition();

                indexWithIndex++;

                // For example, the third property on table DocumentRevision becomes
                // I_MANAGED_3_Doc. Numbering restarts at 1 on every rebuild, so the same names
                // still exist from the previous run, and the drop below must run before the
                // creates. A tableName shorter than 3 characters makes Substring throw.
                index.Name = string.Format("I_MANAGED_{0}_", indexWithIndex) + tableName.Substring(0, 3);

                // Each index covers a single column, keyed by ShortColumnName; CreateIndexCore
                // writes these keys into the column list.
                index.PropertyColums.Add(dbPropertyDefinition.ShortColumnName, dbPropertyDefinition.DataType);

                missingIndexes.Add(index);

            }

            //For current table (object/document) clean-up all DMS generated indexes
            foreach (string indexName in GetIndexNames(tableName, "I_MANAGED"))
            {
                RemoveIndex(tableName, indexName);
            }

            //Create all missing indexes
            foreach (var missingIndex in missingIndexes)
            {
                CreateIndex(tableName, missingIndex);
            }

            //Update index flag to whole table property
            string sqlCmd = string.Format("UPDATE {0} SET Indexed=0 WHERE PropertyType={1} OR PropertyType IS NULL",
                propertyTableName, Util.Var("regular"));
            var regularParams = CreateDbParameters();
            regularParams.AddWithValue(Util.Var("regular"), (int)PropertyType.Regular);

            ExecuteNonQuery(CommandType.Text, sqlCmd, regularParams);

            if (indexProperties.Count > 0)
            {
                var cmdText = new StringBuilder();

                //Name in: (...)query but if we have more than 1K some properties will not be added to the query. 
                //Second, real world huge deployments 30+ Millions of documents, PCUpdate will go forever, there will be no disk space.
                var nameParams = CreateDbParameters();
                // Each name gets its own parameter, named by Util.Var("name" + i). AddWithValue
                // returns that parameter, and its ParameterName goes into the IN list, so two
                // properties give name0 and name1 in the form Util.Var produces.
                cmdText.AppendFormat("UPDATE {0} SET Indexed=1 WHERE Name IN (", propertyTableName);
                cmdText.Append(string.Join(",",
                    indexProperties.Select((p, i) => nameParams.AddWithValue(Util.Var("name" + i), p.Name).ParameterName).ToArray()));
                cmdText.AppendFormat(")");

                ExecuteNonQuery(CommandType.Text, cmdText.ToString(), nameParams);
            }

            // The cache is cleared only after every index and flag change has run.
            InvalidateCache();

            // The returned list is the merged indexProperties, in the same order as the index
            // numbers.
            return indexProperties;
        }

        protected override List<string> CreateTableListForReIndexingCore()
        {
            // Builds a fixed list of tables for re-indexing; the custom revision table names are
            // added only when they are not already listed.
            var tablesToRefresh = new List<string>();
            //Approach is very simple, start with known tables.
            tablesToRefresh.Add("Area");
            tablesToRefresh.Add("AreaKeyword");
            tablesToRefresh.Add("AreaDocumentRelation");
            tablesToRefresh.Add("AreaObjectTagRelation");
            tablesToRefresh.Add("Document");
            tablesToRefresh.Add("DocumentKeyword");
            tablesToRefresh.Add("DocumentObjectTagRelation");
            tablesToRefresh.Add("DocumentReference");

            tablesToRefresh.Add("DocumentRevision");

            tablesToRefresh.Add("DocumentRevisionContent");

            tablesToRefresh.Add("DocumentRevisionContentData");
            tablesToRefresh.Add("DocumentRevisionContentIndex");

            // In this class DocumentRevisionCustomTableName is "DocumentRevision", which is
            // already in the list, so this check keeps it from appearing twice.
            if (!tablesToRefresh.Contains(DocumentRevisionCustomTableName))
            {
                tablesToRefresh.Add(DocumentRevisionCustomTableName);
            }

            tablesToRefresh.Add("DocumentRoot");
            tablesToRefresh.Add("Folder");
            tablesToRefresh.Add("ImportDocDocReference");
            tablesToRefresh.Add("ImportDocument");
            tablesToRefresh.Add("ImportDocumentRevision");
            tablesToRefresh.Add("ImportObjectTag");
            tablesToRefresh.Add("ImportObjectTagRevision");
            tablesToRefresh.Add("ImportSource");
            tablesToRefresh.Add("ImportTagDocRelation");
            tablesToRefresh.Add("LnkDocumentRevisionContent");
            tablesToRefresh.Add("LnkKeywordDocumentRevision");
            tablesToRefresh.Add("LnkKeywordObjectTagRevision");
            tablesToRefresh.Add("ObjectTag");
            tablesToRefresh.Add("ObjectTagKeyword");
            tablesToRefresh.Add("ObjectTagRevision");

            tablesToRefresh.Add("ObjectTagRevisionContent");

            // Likewise, ObjectTagRevisionCustomTableName equals the "ObjectTagRevision" entry
            // already added.
            if (!tablesToRefresh.Contains(ObjectTagRevisionCustomTableName))
            {
                tablesToRefresh.Add(ObjectTagRevisionCustomTableName);
            }

            tablesToRefresh.Add("ObjectTagRoot");

            //Really used as User/"User"/...
            tablesToRefresh.Add("[User]");
            // The [User] entry is bracketed because USER is a reserved word in T-SQL, so the name
            // has to be delimited wherever it is inserted into a command.
            return tablesToRefresh;
        }

        /// <summary>
        /// Only DocumentRevisionContentIndex is repopulated here; the property full-text tables are
        /// refilled by the Rebuild...PropertyFTI methods above.
        /// </summary>
        public override void RebuildFullTextIndexesCore()
        {
            // The content full-text index is repopulated from its table.
            ExecuteNonQuery(CommandType.Text, "ALTER FULLTEXT INDEX ON DocumentRevisionContentIndex START FULL POPULATION");
        }
    }
}
