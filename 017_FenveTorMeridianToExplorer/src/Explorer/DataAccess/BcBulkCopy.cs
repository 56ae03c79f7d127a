/*
 * Base for bulk loaders that push rows from a BCDataReader into a named destination table. The
 * constructor stores the DAO and builds the target column list that subclasses use.
 */
using System.Collections.Generic;
using System.Linq;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects.Reader;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess {
	public abstract class BcBulkCopy {
        protected BcBulkCopy(IRepositoryDao dao, IEnumerable<DColumn> columns) {
            RepositoryDao = dao;
            TargetTableColumns = new List<MappedDColumn>();
            columns.ToList().ForEach(c=>{
                // NullDColumn entries are dropped. Existing MappedDColumns are kept as they are,
                // and other columns are wrapped in a MappedDColumn that receives the column name
                // twice.
                if(c is NullDColumn) return;
                var item = c as MappedDColumn ?? new MappedDColumn(c.ColumnName, c.DataType, c.ColumnName);
                TargetTableColumns.Add(item);
            });
        }

		public abstract void BulkImport(BCDataReader reader, string destinationTableName);

        public IRepositoryDao RepositoryDao { get; }

        public List<MappedDColumn> TargetTableColumns { get; }
    }
}
