/*
 * Stores layer translation tables, their ordered rules and their repository assignments, running
 * every statement through the DbBaseDao helpers with values passed as parameters. Single
 * statements go through ExecuteCommand. DeleteTable, ReplaceRules and ReplaceRepositories run
 * several commands inside one DbQueryScope instead. Rules and assignments are never edited one by
 * one: the replace methods delete all rows of the table and insert the given list. ReplaceRules
 * stores enums by name and flags as 1 or 0, and ReadRule turns them back when rows are read.
 */
using System.Collections.Generic;
using System.Data;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.EnterpriseService.Data.Abstract;
using FenveTor.EnterpriseService.Data.Supports;

namespace FenveTor.EnterpriseService.Data.LayerTranslation
{
    /// <summary>
    /// Layer translation tables (BCLayerTranslationTables), their rules (BCLayerTranslationRules)
    /// and the repositories they are assigned to (BCLayerTranslationRepositories). Table names are
    /// unique, so a new table's ID is read back by its name on either provider.
    /// </summary>
    public abstract class DbLayerTranslationDao : DbBaseDao
    {
        /// <summary>
        /// These column lists are shared by the selects, so ReadTable and ReadRule can read every
        /// column by name.
        /// </summary>
        private const string TableColumns = "ID, Name, Description";
        private const string RuleColumns = "ID, TableID, CADLayerOperator, CADLayerValue, CADLayerScope, PDFLayerName, PDFLayersGroupName, PDFLayerColor, Mandatory, ShowByDefault, PriorityOrder, LineWidth";

        protected DbLayerTranslationDao(DaoFacade facade) : base(facade)
        {
        }

        /// <summary>
        /// All tables by name, or only those assigned to the repository when one is given.
        /// </summary>
        public List<LayerTranslationTable> GetTables(string repositoryName)
        {
            var result = new List<LayerTranslationTable>();
            ExecuteCommand(command =>
            {
                // A null or empty repository name selects every table. Otherwise a subquery keeps
                // only the tables with an assignment row for that repository. Both forms sort by
                // name.
                command.CommandText = string.IsNullOrEmpty(repositoryName)
                    ? "SELECT " + TableColumns + " FROM BCLayerTranslationTables ORDER BY Name"
                    : string.Format("SELECT " + TableColumns + " FROM BCLayerTranslationTables WHERE ID IN (SELECT TableID FROM BCLayerTranslationRepositories WHERE RepositoryName = {0}) ORDER BY Name",
                        AddParameterWithValue(command, "RepositoryName", repositoryName));
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(ReadTable(reader));
                }
            });
            return result;
        }

        /// <summary>The table with this ID, or null.</summary>
        public LayerTranslationTable GetTable(int tableID)
        {
            // ID serves both as the column and as the parameter name.
            return GetTableWhere("ID", tableID);
        }

        /// <summary>The table with this name, or null.</summary>
        public LayerTranslationTable GetTableByName(string tableName)
        {
            return GetTableWhere("Name", tableName);
        }

        /// <summary>
        /// Inserts the table and returns it with its new ID.
        /// </summary>
        public LayerTranslationTable CreateTable(LayerTranslationTable table)
        {
            // The passed table's ID is not written; the new ID is read back afterwards.
            ExecuteCommand(command =>
            {
                command.CommandText = string.Format("INSERT INTO BCLayerTranslationTables (Name, Description) VALUES ({0}, {1})",
                    AddParameterWithValue(command, "Name", table.Name), AddParameterWithValue(command, "Description", table.Description));
                command.ExecuteNonQuery();
            });
            // Reads the new row back by name to learn its ID, which works only while names stay
            // unique. The returned object is a new one, not the one passed in.
            return GetTableByName(table.Name);
        }

        public void UpdateTable(LayerTranslationTable table)
        {
            ExecuteCommand(command =>
            {
                // The row is chosen by ID, so the name itself can be changed.
                command.CommandText = string.Format("UPDATE BCLayerTranslationTables SET Name = {0}, Description = {1} WHERE ID = {2}",
                    AddParameterWithValue(command, "Name", table.Name), AddParameterWithValue(command, "Description", table.Description),
                    AddParameterWithValue(command, "ID", table.ID));
                command.ExecuteNonQuery();
            });
        }

        /// <summary>
        /// Removes the table with its rules and repository assignments, in one transaction.
        /// </summary>
        public void DeleteTable(int tableID)
        {
            ExecuteCommandInScope(scope =>
            {
                // The rows that refer to the table are removed before the table row itself.
                DeleteByTable(scope, "BCLayerTranslationRules", tableID);
                DeleteByTable(scope, "BCLayerTranslationRepositories", tableID);
                // This command is created from the same scope as the deletes above.
                using (var command = CreateDbCommand(scope, -1))
                {
                    command.CommandText = string.Format("DELETE FROM BCLayerTranslationTables WHERE ID = {0}", AddParameterWithValue(command, "ID", tableID));
                    command.ExecuteNonQuery();
                }
            });
        }

        /// <summary>The rules of the table in their priority order.</summary>
        public List<LayerTranslationRule> GetRules(int tableID)
        {
            var result = new List<LayerTranslationRule>();
            ExecuteCommand(command =>
            {
                // Rules with equal PriorityOrder come out in ID order, so the order is the same on
                // every read.
                command.CommandText = string.Format("SELECT " + RuleColumns + " FROM BCLayerTranslationRules WHERE TableID = {0} ORDER BY PriorityOrder, ID",
                    AddParameterWithValue(command, "TableID", tableID));
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(ReadRule(reader));
                }
            });
            return result;
        }

        /// <summary>
        /// Replaces the rules of the table with these, in one transaction.
        /// </summary>
        public void ReplaceRules(int tableID, List<LayerTranslationRule> rules)
        {
            ExecuteCommandInScope(scope =>
            {
                // All old rules are deleted first, so the table ends with exactly the given rules;
                // a null list leaves it with none.
                DeleteByTable(scope, "BCLayerTranslationRules", tableID);
                foreach (var rule in rules ?? new List<LayerTranslationRule>())
                {
                    using (var command = CreateDbCommand(scope, -1))
                    {
                        // Each rule's own ID and TableID are not written; the tableID argument is
                        // used instead. Enums go in by name and the two flags as 1 or 0.
                        command.CommandText = string.Format("INSERT INTO BCLayerTranslationRules (TableID, CADLayerOperator, CADLayerValue, CADLayerScope, PDFLayerName, PDFLayersGroupName, PDFLayerColor, Mandatory, ShowByDefault, PriorityOrder, LineWidth) VALUES ({0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10})",
                            AddParameterWithValue(command, "TableID", tableID),
                            AddParameterWithValue(command, "CADLayerOperator", rule.CADLayerOperator.ToString()),
                            AddParameterWithValue(command, "CADLayerValue", rule.CADLayerValue),
                            AddParameterWithValue(command, "CADLayerScope", rule.CADLayerScope.ToString()),
                            AddParameterWithValue(command, "PDFLayerName", rule.PDFLayerName),
                            AddParameterWithValue(command, "PDFLayersGroupName", rule.PDFLayersGroupName),
                            AddParameterWithValue(command, "PDFLayerColor", rule.PDFLayerColor),
                            AddParameterWithValue(command, "Mandatory", rule.Mandatory ? 1 : 0),
                            AddParameterWithValue(command, "ShowByDefault", rule.ShowByDefault ? 1 : 0),
                            AddParameterWithValue(command, "PriorityOrder", rule.PriorityOrder),
                            AddParameterWithValue(command, "LineWidth", rule.LineWidth));
                        command.ExecuteNonQuery();
                    }
                }
            });
        }

        /// <summary>The names of the repositories the table is assigned to.</summary>
        public List<string> GetRepositories(int tableID)
        {
            var result = new List<string>();
            ExecuteCommand(command =>
            {
                // Names come back sorted.
                command.CommandText = string.Format("SELECT RepositoryName FROM BCLayerTranslationRepositories WHERE TableID = {0} ORDER BY RepositoryName",
                    AddParameterWithValue(command, "TableID", tableID));
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        result.Add(GetString(reader, 0, string.Empty));
                }
            });
            return result;
        }

        /// <summary>
        /// Assigns the table to exactly these repositories, in one transaction.
        /// </summary>
        public void ReplaceRepositories(int tableID, List<string> repositories)
        {
            ExecuteCommandInScope(scope =>
            {
                // Works like ReplaceRules: a null or empty list removes every assignment, and
                // duplicate names in the list are inserted as given.
                DeleteByTable(scope, "BCLayerTranslationRepositories", tableID);
                foreach (var repository in repositories ?? new List<string>())
                {
                    using (var command = CreateDbCommand(scope, -1))
                    {
                        command.CommandText = string.Format("INSERT INTO BCLayerTranslationRepositories (TableID, RepositoryName) VALUES ({0}, {1})",
                            AddParameterWithValue(command, "TableID", tableID), AddParameterWithValue(command, "RepositoryName", repository));
                        command.ExecuteNonQuery();
                    }
                }
            });
        }

        /// <summary>
        /// Shared by GetTable and GetTableByName. The column name goes into the SQL text and also
        /// names the parameter.
        /// </summary>
        private LayerTranslationTable GetTableWhere(string column, object value)
        {
            LayerTranslationTable result = null;
            ExecuteCommand(command =>
            {
                command.CommandText = string.Format("SELECT " + TableColumns + " FROM BCLayerTranslationTables WHERE {0} = {1}",
                    column, AddParameterWithValue(command, column, value));
                using (var reader = command.ExecuteReader())
                {
                    // Only the first row is read; when there is no row, the result stays null.
                    if (reader.Read())
                        result = ReadTable(reader);
                }
            });
            return result;
        }

        /// <summary>
        /// The table name goes into the SQL text as given; the callers pass only the two fixed
        /// child table names.
        /// </summary>
        private void DeleteByTable(DbQueryScope scope, string tableName, int tableID)
        {
            using (var command = CreateDbCommand(scope, -1))
            {
                // Deletes every row with this TableID; when there are no such rows, nothing
                // changes.
                command.CommandText = string.Format("DELETE FROM {0} WHERE TableID = {1}", tableName, AddParameterWithValue(command, "TableID", tableID));
                command.ExecuteNonQuery();
            }
        }

        private LayerTranslationTable ReadTable(IDataReader reader)
        {
            // ID falls back to 0 and the texts to empty, as passed to the readers.
            return new LayerTranslationTable
            {
                ID = GetInt32(reader, "ID", 0),
                Name = GetString(reader, "Name", string.Empty),
                Description = GetString(reader, "Description", string.Empty),
            };
        }

        private LayerTranslationRule ReadRule(IDataReader reader)
        {
            // Reverses the storage in ReplaceRules: a nonzero flag reads as true. Any and
            // MainDrawing are the fallbacks passed to GetEnumValue for the two enums.
            return new LayerTranslationRule
            {
                ID = GetInt32(reader, "ID", 0),
                TableID = GetInt32(reader, "TableID", 0),
                CADLayerOperator = GetEnumValue(reader, "CADLayerOperator", LayerTranslationOperator.Any),
                CADLayerValue = GetString(reader, "CADLayerValue", string.Empty),
                CADLayerScope = GetEnumValue(reader, "CADLayerScope", LayerTranslationScope.MainDrawing),
                PDFLayerName = GetString(reader, "PDFLayerName", string.Empty),
                PDFLayersGroupName = GetString(reader, "PDFLayersGroupName", string.Empty),
                PDFLayerColor = GetString(reader, "PDFLayerColor", string.Empty),
                Mandatory = GetInt32(reader, "Mandatory", 0) != 0,
                ShowByDefault = GetInt32(reader, "ShowByDefault", 0) != 0,
                PriorityOrder = GetInt32(reader, "PriorityOrder", 0),
                LineWidth = GetDouble(reader, "LineWidth", 0),
            };
        }
    }
}
