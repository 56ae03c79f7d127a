/*
 * Stores layer translation tables, their rules and the repositories assigned to them, delegating
 * each call to DbLayerTranslationDao. ExportLayerTranslations and ImportLayerTranslations use the
 * same LayerTranslationsList form, so an export of named tables can be imported elsewhere. The
 * import matches tables by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.Data.LayerTranslation;
using FenveTor.EnterpriseService.ServerUtility;
using FenveTor.EnterpriseService.ServerUtility.Inspectors;
using FenveTor.EnterpriseService.ServerUtility.Persistance;

namespace FenveTor.EnterpriseService.Services.LayerTranslation
{
    /// <summary>
    /// Layer translation tables (CAD layer to PDF layer rules) and the repositories they are
    /// assigned to, kept in the configuration database.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    [BCProtectedServiceBehavior]
    public class LayerTranslationService : EnterpriseServiceBase, ILayerTranslationService
    {
        /// <summary>
        /// Fetches the DAO again on every access; the methods that use it more than once keep it in
        /// a local or bind it once.
        /// </summary>
        private static DbLayerTranslationDao Dao
        {
            get { return PersistanceHelper.GetDao<DbLayerTranslationDao>(); }
        }

        /// <summary>
        /// A null repoName is passed through to the DAO, which decides what that selects.
        /// </summary>
        public List<LayerTranslationTable> GetLayerTranslationTables(string repoName = null)
        {
            return Dao.GetTables(repoName);
        }

        public LayerTranslationTable CreateLayerTranslationTable(LayerTranslationTable tableData)
        {
            return Dao.CreateTable(tableData);
        }

        public LayerTranslationTable GetLayerTranslationTableByID(int tableID)
        {
            return Dao.GetTable(tableID);
        }

        public LayerTranslationTable GetLayerTranslationTableByName(string tableName)
        {
            return Dao.GetTableByName(tableName);
        }

        public List<string> GetLayerTranslationRepositories(int tableID)
        {
            return Dao.GetRepositories(tableID);
        }

        public void UpdateLayerTranslationTable(LayerTranslationTable tableData)
        {
            Dao.UpdateTable(tableData);
        }

        public void DeleteLayerTranslationTable(int tableID)
        {
            Dao.DeleteTable(tableID);
        }

        public List<LayerTranslationRule> GetLayerTranslationRulesByID(int tableID)
        {
            return Dao.GetRules(tableID);
        }

        public List<LayerTranslationRule> GetLayerTranslationRulesByName(string tableName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The given list replaces the table's whole rule set.
        /// </summary>
        public void UpdateLayerTranslationRules(int tableID, List<LayerTranslationRule> rulesData)
        {
            Dao.ReplaceRules(tableID, rulesData);
        }

        /// <summary>
        /// The given list replaces the table's whole set of repository assignments.
        /// </summary>
        public void UpdateLayerTranslationRepositories(int tableID, List<string> repositories)
        {
            Dao.ReplaceRepositories(tableID, repositories);
        }

        /// <summary>
        /// The named tables with their rules, in the form the import reads; names without a table
        /// are skipped.
        /// </summary>
        public LayerTranslationsList ExportLayerTranslations(List<string> tableNames)
        {
            var list = new LayerTranslationsList();
            // A null name list exports nothing; a name listed twice is exported twice.
            foreach (var table in (tableNames ?? new List<string>()).Select(Dao.GetTableByName).Where(t => t != null))
            {
                // Rules are fetched by the ID of the table found, not by its name.
                list.Add(new LayerTranslationData { Table = table, Rules = Dao.GetRules(table.ID) });
            }
            return list;
        }

        /// <summary>
        /// Creates each listed table with its rules. A table of the same name is replaced
        /// (description and rules, keeping its ID and repositories) when updateExisting is set, and
        /// left as it is otherwise.
        /// </summary>
        public void ImportLayerTranslations(LayerTranslationsList list, bool updateExisting)
        {
            var dao = Dao;
            // A null list imports nothing.
            foreach (var data in list ?? new LayerTranslationsList())
            {
                // Tables are matched by name only; the ID carried in the imported data is not used
                // to find them.
                var existing = dao.GetTableByName(data.Table.Name);
                // With updateExisting false, an existing table keeps both its description and its
                // rules, and the imported rules are dropped.
                if (existing != null && !updateExisting)
                    continue;

                LayerTranslationTable table;
                if (existing == null)
                {
                    // The created table's ID, assigned by the DAO, is the one used for the rules
                    // below.
                    table = dao.CreateTable(new LayerTranslationTable(data.Table));
                }
                else
                {
                    // The imported data is copied with the existing ID so the update targets the
                    // stored row; its repository assignments are left untouched.
                    table = new LayerTranslationTable(data.Table) { ID = existing.ID };
                    dao.UpdateTable(table);
                }
                // New and updated tables alike get exactly the imported rules, which replace any
                // previous rules.
                dao.ReplaceRules(table.ID, data.Rules);
            }
        }
    }
}
