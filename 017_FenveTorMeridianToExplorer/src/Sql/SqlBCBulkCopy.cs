/*
 * Copies rows from a BCDataReader into a SQL Server table with SqlBulkCopy, inside the DAO's
 * current transaction. Columns are mapped by name from the reader's source property to the target
 * column.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using FenveTor.MeridianToExplorer.Explorer.DataAccess;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects.Reader;

namespace FenveTor.MeridianToExplorer.Sql
{
    public class SqlBcBulkCopy : BcBulkCopy
    {
        public SqlBcBulkCopy(IRepositoryDao dao, IEnumerable<DColumn> columns) : base(dao, columns)
        {
        }

        public override void BulkImport(BCDataReader reader, string destinationTableName)
        {   
            // KeepIdentity writes the source identity values as given, and KeepNulls stores nulls
            // rather than column defaults; rows go in batches of 10000 with a 300-second timeout.
            var bulkCopy = new SqlBulkCopy((SqlConnection)RepositoryDao.DbConnection, SqlBulkCopyOptions.KeepIdentity | SqlBulkCopyOptions.KeepNulls, (SqlTransaction)RepositoryDao.DbTransaction)
            {
                DestinationTableName = destinationTableName,
                BatchSize=10000,
                BulkCopyTimeout=300
            };
            foreach(MappedDColumn column in TargetTableColumns)
            {
                bulkCopy.ColumnMappings.Add(
                    new SqlBulkCopyColumnMapping(column.SourcePropertyName, column.ColumnName)); 
            } 
            bulkCopy.WriteToServer(reader);
            bulkCopy.Close();
        }   
    }
}
