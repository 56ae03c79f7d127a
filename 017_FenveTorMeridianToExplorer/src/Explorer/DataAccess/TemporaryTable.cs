/*
 * Represents a temporary table created through a DAO. EnsureTempTableExists copies the columns,
 * asks the DAO to create the table and records the name it returns; Drop later asks the same DAO
 * to remove it.
 */
using System.Collections.Generic;
using FenveTor.MeridianToExplorer.Common.DataObjects;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess {
    public class TemporaryTable {
        public TemporaryTable() {
        }

        public string TableName { get; private set; }
        public IReadOnlyList<DColumn> Columns { get; private set; }

	    IRepositoryDao Dao { get; set; }

        internal static TemporaryTable EnsureTempTableExists(IRepositoryDao dao, string baseName, IEnumerable<DColumn> columns) {
            var tempTable = new TemporaryTable();
            tempTable.Columns   = new List<DColumn>(columns);
            // The table name is whatever the DAO returns for baseName, so callers use TableName
            // rather than baseName.
            tempTable.TableName = dao.EnsureTempTableExists(tempTable.Columns, baseName);
            tempTable.Dao       = dao;

            return tempTable;
        }
        
        /// <summary>
        /// Only instances created by EnsureTempTableExists have a DAO set; a default-constructed
        /// instance has none.
        /// </summary>
        public void Drop() {
            Dao.DropTempTable(this);
        }
    }
}
