/*
 * Copies rows from a BCDataReader into an Oracle table by building one parameterised INSERT over
 * the target columns and running it once per reader row, on the DAO's current connection and
 * transaction. Each target column gets a positional parameter whose reader ordinal is resolved
 * once, before any row is read.
 */
using System.Collections.Generic;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using Oracle.DataAccess.Client;
using FenveTor.MeridianToExplorer.Common.DataObjects.Reader;

namespace FenveTor.MeridianToExplorer.Oracle
{
    public class OracleBcBulkCopy : BcBulkCopy
    {
        public OracleBcBulkCopy(IRepositoryDao dao, IEnumerable<DColumn> columns) : base(dao, columns) {}

        public override void BulkImport(BCDataReader reader, string destinationTableName)
        {
            var colNames = new List<string>();
            var paramNames = new List<string>();
            // Maps each parameter name to its reader ordinal; -1 marks a column the reader does
            // not supply.
            var paramToIndexMap = new Dictionary<string,int>();
            using(var dbCommand = new OracleCommand("", (OracleConnection)RepositoryDao.DbConnection))
            {
                dbCommand.Transaction = (OracleTransaction)RepositoryDao.DbTransaction;
                int parameterIndex = 0;
                foreach(MappedDColumn column in TargetTableColumns)
                {
                    var dbType = OracleRepositoryDao.DataTypeToOracleDbType(column.DataType);
                    // Names are positional, so the third mapped column gets p2 and appears in the
                    // SQL as :p2.
                    var param = new OracleParameter(string.Format("p{0}", parameterIndex++), dbType);
                    paramNames.Add(":" + param.ParameterName);
                    dbCommand.Parameters.Add(param);
                    colNames.Add(column.ColumnName);
                    int index;                    
                    if(reader.TryGetOrdinal(column.SourcePropertyName, out index))
                    {
                        paramToIndexMap.Add(param.ParameterName, index);
                    } 
                    else
                    {
                        // A column with no source field is still inserted, bound to DBNull on
                        // every row.
                        paramToIndexMap.Add(param.ParameterName, -1);
                    }
                }

                dbCommand.CommandType = System.Data.CommandType.Text;
                dbCommand.CommandText = $"INSERT INTO {destinationTableName} ({string.Join(",", colNames)}) VALUES ({string.Join(",", paramNames)})";
                // Prepared once so the same statement is reused for every row; an empty reader
                // inserts nothing.
                dbCommand.Prepare();
                while(reader.Read())
                {
                    foreach(OracleParameter param in dbCommand.Parameters)
                    {
                        var index = paramToIndexMap[param.ParameterName];
                        param.Value = index>=0 ? reader.GetValue(index) : System.DBNull.Value;
                    }
                    dbCommand.ExecuteNonQuery();
                }
            }
        }
    }
}
