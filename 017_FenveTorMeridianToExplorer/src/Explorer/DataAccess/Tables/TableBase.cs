/*
 * Base for table loaders: holds the DAO, creates and tracks temp tables, bulk-uploads DTable data
 * into them and drops them in Cleanup. All temp tables must be created before the first upload;
 * after that, CreateTemporaryTable throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FenveTor.Logging;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.DataObjects.Reader;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    public abstract class TableBase
    {
        protected TableBase(IRepositoryDao dao)
        {
            Dao = dao;
            TemporaryTables = new List<TemporaryTable>();
        }

        protected IRepositoryDao Dao { get; }

        private List<TemporaryTable> TemporaryTables { get; set; }
        private bool DataUploadStarted { get; set; }

        protected TemporaryTable CreateTemporaryTable(string tempTableName, params DColumn[] columns)
        {
            // This guard is the one that enforces the create-before-upload order.
            if (DataUploadStarted)
            {
                throw new Exception("Create all tables before starting upload");
            }

           

            var table = TemporaryTable.EnsureTempTableExists(Dao, tempTableName, columns);
            // Tracked so that Cleanup can drop it.
            TemporaryTables.Add(table);
            return table;
        }

        public virtual void UploadDataToTempTable(TemporaryTable table, DTable source)
        {
            if (table == null) throw new ArgumentNullException(nameof(table));
            if (source == null) throw new ArgumentNullException(nameof(source));
            // The flag is set before the bulk copy, so a failed upload also blocks later table
            // creation.
            DataUploadStarted = true;
            BCDataReader reader = new BCDataReader(source);
            // The bulk copy uses the temp table's own column list.
            Dao.NewBcBulkCopy(table.Columns).BulkImport(reader, table.TableName);
        }

        public void Cleanup()
        {
            try
            {
                // The catch is outside the loop, so the first failed drop is logged and stops the
                // remaining drops.
                this.TemporaryTables?.ForEach(t =>
                {
                    t.Drop();
                });
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex,LogCategory.DataAccess);
            }
        }

        /// <summary>
        /// These members pass straight through to the DAO and add no handling of their own.
        /// </summary>
        protected void Execute(string cmdText, params object[] parameterDefs)
        {
            Dao.Execute(cmdText, parameterDefs);
        }
        protected void Execute(BCCommandBuilder mergeCommand, params object[] parameterDefs)
        {
            Dao.Execute(mergeCommand, parameterDefs);
        }


        protected object ExecuteScalar(string cmdText, params object[] parameterDefs)
        {
            return Dao.ExecuteScalar(cmdText, parameterDefs);
        }

        protected void ExecuteReader( string cmdText, Action<IDataReader> read)
        {
            Dao.ExecuteReader(cmdText, read);
        }
    }
}
