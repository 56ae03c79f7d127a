/*
 * Supports the import into Explorer. Utils adds calculated columns to project and folder source
 * tables: creator user IDs resolved from names, and an area ID for root folders. It also writes a
 * settings collection as JSON onto an import source row. DataColumnMapping builds a target table
 * by running a mapping function over source rows. BCDataReader presents a DTable as a forward-only
 * IDataReader. It keeps a schema table that holds each column's name, ordinal and CLR type name,
 * and that schema decides how each value is converted on read. Read must succeed before values are
 * accessed, and Close detaches the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using FenveTor.EnterpriseService.Common;
using FenveTor.Explorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Explorer;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Explorer.Import;
using FenveTor.Supports;

namespace FenveTor.MeridianToExplorer.Explorer
{
    public static class Utils
    {
        public static void UpdateCalculatedProjectColumns(ExplorerImporter importer, DTable sourceTableProjects)
        {
            // The creator column index is looked up once and then captured by the lambda, which
            // reads it for every record.
            int indexCreatedByUserName = sourceTableProjects.GetSourcePropertyIndex("AMFSObjectPropertySet._CREATEDBY");
            // The new integer column is filled record by record, using the importer to resolve the
            // creator name to an Explorer user ID.
            sourceTableProjects.AddCalculatedColumnWithValues(new DColumn("CreatedByUserID", DataType.Integer), record =>
            {
                string createdBy = record.GetStringValue(indexCreatedByUserName);
                return importer.GetExplorerUserIdByName(createdBy, "system");
            }, 0);
        }

        public static void UpdateCalculatedFolderColumns(ExplorerImporter importer, DTable sourceTableFolders)
        {
            int indexCreatedByUserName = sourceTableFolders.GetSourcePropertyIndex("AMFSObjectPropertySet._CREATEDBY");
            // This resolves the creator the same way as for projects, but it passes -1 rather than
            // 0 as the final argument.
            sourceTableFolders.AddCalculatedColumnWithValues(new DColumn("CreatedByUserID", DataType.Integer), record =>
            {
                string createdBy = record.GetStringValue(indexCreatedByUserName);
                return importer.GetExplorerUserIdByName(createdBy, "system");
            }, -1);
            

            // Calculate AreaId column that needs to be set for top level folders; for child folders it will be set automatically by the import SP (updatenodeprops)
            // BC-5642.
            sourceTableFolders.AddCalculatedColumnWithValues(new DColumn("AreaID", DataType.Integer), record =>
            {
                // Condition "ROOT".Equals won't work for children areas which always contains parent area name also.
                if ("ROOT".Equals(record.Values[1]?.ToString()))
                {
                    // Only records whose second value is exactly "ROOT" get the importer's root
                    // area ID, using an ordinal, case-sensitive comparison; every other record
                    // gets null.
                    return importer.RootAreaId;
                }
                return null;
            }, -1);
        }


        /// <summary>
        /// Stores the user settings as JSON to the _Importsource table.
        /// </summary>
        public static void StoreMeridianSettings(IRepositoryDao dao, System.Collections.Specialized.NameValueCollection meridianSettings, int importSourceId)
        {
            // Each key becomes a Property with its name and value. For a key that holds several
            // values, the NameValueCollection indexer returns them joined by commas.
            string settingsAsJson = SerializationHelper.JsonSerialize(
                meridianSettings.AllKeys
                .Select(p => new FenveTor.Explorer.Common.BusinessObjects.Property { Name = p, Value = meridianSettings[p] })
                .ToArray()
            );

            // Both values travel as parameters, and only their parameter names are concatenated
            // into the SQL text.
            BCParameter settingsParam = BCParameter.Create(dao, "MeridianSettings", settingsAsJson, true);
            BCParameter srcIdParam = BCParameter.Create(dao, "srcid", importSourceId, false);
            dao.Execute("UPDATE ImportSource SET MeridianSettings=" + settingsParam.Name + " WHERE ID=" + srcIdParam.Name, settingsParam, srcIdParam);
        }
    }
}

namespace FenveTor.MeridianToExplorer.Explorer.Mapping
{
    /// <summary>
    /// Contains fetch logic that maps source data table columns to Explorer data table columns
    /// </summary>
    public static class DataColumnMapping
    {

        /// <summary>
        /// Maps the source rows to a new target table with the given columns, using the mapping function for each row.
        /// </summary>
        public static DTable MapSourceToTargetTable(IEnumerable<DRecord> sourceRows, IReadOnlyList<DColumn> targetColumns,
            Func<DRecord, DRecord> mappingFunction)
        {
            // Select is deferred, so the mapping function runs while AppendRecords enumerates the
            // source rows.
            var targetTable = new DTable(targetColumns);
            targetTable.AppendRecords(sourceRows.Select(mappingFunction));

            return targetTable;
        }
    }
}

namespace FenveTor.MeridianToExplorer.Explorer.DataImport
{
    /// <summary>
    /// Specialized DataReaader to handle large amounts of data that has to be imported to explorer
    /// </summary>
    public class BCDataReader : IDataReader
    {
        /// <summary>
        /// Holds one row per column with ColumnName, ColumnOrdinal (stored as a string) and
        /// DataTypeName (a full CLR type name). FieldCount, GetFieldType, GetOrdinal and the
        /// indexer all read from it.
        /// </summary>
        readonly DataTable _schemaTable;
        DRecord _currentBcDataRecord;
        DTable _data;
        /// <summary>
        /// -1 means no row has been read yet; the first successful Read sets it to 0.
        /// </summary>
        int _cursor = -1;

        /// <summary>
        /// Initializes a new instance of the BCDataReader class with the specified object.
        /// </summary>
        /// <param name="dataTable">This is a data table converter to a data reader.</param>
        public BCDataReader(DTable dataTable)
        {
            _data = dataTable;
            _cursor = -1;

            _schemaTable = new DataTable("SCHEMATABLE");
            _schemaTable.Columns.Add(new DataColumn("ColumnName", typeof(string)));
            _schemaTable.Columns.Add(new DataColumn("ColumnOrdinal", typeof(string)));
            _schemaTable.Columns.Add(new DataColumn("DataTypeName", typeof(string)));

            // Schema rows are added in column order, so schema row i describes value i of every
            // record.
            for (int i = 0; i < dataTable.Columns.Count(); i++)
            {
                AddColumn(i, dataTable.Columns[i]);
            }
        }

        /// <summary>
        /// Read must have returned true before this is used, because it dereferences the current
        /// record.
        /// </summary>
        private List<object> CurrentRecord => _currentBcDataRecord.Values;

        #region IDataReader Members


        /// <summary>
        /// Closes the IDataReader Object.
        /// </summary>
        public void Close()
        {
            //Let the Garbage Collector handle connections
            _data = null;

            // With the table detached, IsClosed reports true and Read returns false from then on.
            _cursor = -1;
        }

        public int Depth
        {
            get { return 1; }
        }

        public DataTable GetSchemaTable()
        {


            return _schemaTable;

        }


        public bool IsClosed => _data == null;

        public bool NextResult()
        {
            // The reader exposes only a single result set.
            return false;
        }


        /// <summary>
        /// Advances the IDataReader to the next record.
        /// </summary> 
        public bool Read()
        {
            if (_data == null)
                return false;

            // Guard against asking for Read() before EOF: increment cursor.
            var position = _cursor >= 0 ? _cursor + 1 : 0;
            // For a table with 3 rows, the cursor goes -1 to 0, 1 and 2. The next call computes
            // position 3 and returns false, and the cursor stays at 2, so later calls keep
            // returning false.
            if (position >= _data.RowCount)
                return false;

            _cursor = position;
            // The record is cached so that every accessor reads from the same row until the next
            // Read.
            _currentBcDataRecord = _data.DataRecords[_cursor];

            return true;
        }


        public int RecordsAffected
        {
            get { return 0; }
        }

        #endregion

        #region IDisposable Members
        /// <summary>
        /// DataReader Dispose method Releases the resources used by the DataReader.
        /// </summary>	

        public void Dispose()
        {
        }
        #endregion

        #region IDataRecord Members

        public int FieldCount
        {
            // Equal to the number of DTable columns, since the constructor adds one schema row per
            // column.
            get { return _schemaTable.Rows.Count; }
        }

        public bool GetBoolean(int i)
        {
            return (bool)this[i];
        }

        public byte GetByte(int i)
        {
            return (byte)this[i];
        }


        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return (long)this[i];
        }

        public char GetChar(int i)
        {
            return (char)this[i];
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return (long)this[i];
        }

        public IDataReader GetData(int i)
        {
            throw new NotSupportedException();
        }

        public string GetDataTypeName(int i)
        {
            // The schema row is picked by position, which matches the column ordinal.
            return _schemaTable.Rows[i]["DataTypeName"].ToString();
        }

        public DateTime GetDateTime(int i)
        {
            return (DateTime)this[i];
        }

        public decimal GetDecimal(int i)
        {
            return (decimal)this[i];
        }

        public double GetDouble(int i)
        {
            return (double)this[i];
        }

        public System.Type GetFieldType(int i)
        {
            // Scans for the schema row whose stored ordinal equals i and resolves its type name.
            // Parse failures are rethrown as IndexOutOfRangeException, and so is the case where no
            // row matches.
            try
            {
                for (int index = 0; index < _schemaTable.Rows.Count; index++)
                {
                    DataRow row = _schemaTable.Rows[index];
                    int columnOrdinal = int.Parse(row["ColumnOrdinal"].ToString());

                    if (columnOrdinal == i)
                        return System.Type.GetType(row["DataTypeName"].ToString());
                }
            }
            catch (Exception ex)
            {
                throw new IndexOutOfRangeException(i.ToString(), ex);
            }

            throw new IndexOutOfRangeException(i.ToString());
        }

        public float GetFloat(int i)
        {
            return (float)this[i];
        }

        public Guid GetGuid(int i)
        {
            return (Guid)this[i];
        }

        public short GetInt16(int i)
        {
            return (short)this[i];
        }

        public int GetInt32(int i)
        {
            return (int)this[i];
        }

        public long GetInt64(int i)
        {
            return (long)this[i];
        }

        public string GetName(int i)
        {
            throw new NotSupportedException();
        }

        public int GetOrdinal(string name)
        {
            // Returns the position of the first schema row whose name matches, ignoring case; an
            // unknown name throws IndexOutOfRangeException.
            try
            {
                for (int index = 0; index < _schemaTable.Rows.Count; index++)
                {
                    string columnName = _schemaTable.Rows[index]["ColumnName"].ToString();

                    if (columnName.Equals(name, StringComparison.OrdinalIgnoreCase))
                        return index;
                }
            }
            catch (Exception ex)
            {
                throw new IndexOutOfRangeException(name, ex);
            }

            throw new IndexOutOfRangeException(name);
        }

        public string GetString(int i)
        {
            return (string)this[i];
        }

        public object GetValue(int i)
        {
            return this[i];
        }

        public int GetValues(object[] values)
        {
            // Copies every value of the current record without conversion. Array.Copy throws if
            // the values array is shorter than the record.
            Array.Copy(CurrentRecord.ToArray(), values, CurrentRecord.Count);
            return CurrentRecord.Count;
        }

        public bool IsDBNull(int i)
        {
            // This goes through the converting indexer, so a DateTime column holding a year-1 date
            // also counts as null here.
            return (this[i] == null || this[i] == DBNull.Value);
        }

        public object this[string name]
        {
            get
            {
                // The name is resolved through GetOrdinal, so lookup ignores case and an unknown
                // name throws.
                var index = GetOrdinal(name);

                return this[index];
            }
        }

        public object this[int i]
        {
            get
            {
                // With no current record, every column reads as null.
                if (CurrentRecord == null)
                    return null;

                if (i >= CurrentRecord.Count)
                    throw new IndexOutOfRangeException();

                var value = CurrentRecord[i];

                if (value == null || value == DBNull.Value)
                    return null;

                // Item 2 of the schema row is DataTypeName, written by AddColumn as the full CLR
                // type name.
                string dataTypeName = _schemaTable.Rows[i].ItemArray[2].ToString();
                var type = System.Type.GetType(dataTypeName);

                // Type.GetType returns null for a name it cannot resolve.
                if (type == null)
                    throw new NotSupportedException($"Unknown DataType {dataTypeName}");

                if (type == typeof(string))
                    return value.ToString();

                // Convert.ToInt32 throws OverflowException for values outside the Int32 range, for
                // example a long above 2147483647.
                if (type == typeof(Int32))
                    return Convert.ToInt32(value);
                if (type == typeof(Int64))
                    return Convert.ToInt64(value);

                if (type == typeof(bool))
                    return Convert.ToBoolean(value);

                if (type == typeof(DateTime))
                {
                    var result = Convert.ToDateTime(value);
                    // DateTime.MinValue has year 1, so that stored value comes back as null.
                    if (result.Year > 1)
                        return result;
                    else
                        return null;  // Workaround for Importer to import 0 dates as null
                }
                // The Guid is parsed from the value's string form, so it accepts either a Guid or
                // a Guid string.
                if (type == typeof(Guid))
                    return new Guid(value.ToString());

                // Any remaining type is converted with Convert.ChangeType, which requires the
                // value to implement IConvertible.
                return Convert.ChangeType(value, type);
            }
        }

        #endregion

        /// <summary>
        /// Appends one schema row. Type.ToString gives the full name, for example "System.Int32",
        /// which is the form Type.GetType later resolves.
        /// </summary>
        public void AddColumn(Int32 ordinal, DColumn column)
        {
            var myDataRow = _schemaTable.NewRow();
            myDataRow.SetField("ColumnName", column.ColumnName);
            myDataRow.SetField("ColumnOrdinal", ordinal);
            myDataRow.SetField("DataTypeName", column.DataType.ToClrDataType().ToString());
            _schemaTable.Rows.Add(myDataRow);
        }
    }
}
