/*
 * Reads the 2012 tables directly from the configuration database, using the provider named by its
 * category. Each table is loaded fully into column/value dictionaries that ignore case.
 * ApplicationSettings rows fill the repository list and the layout XML, and the two job tables
 * give one job per row. Column lookups accept absent columns and nulls, falling back to an empty
 * string or false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts.V2012;

namespace FenveTor.EnterpriseService.TaskManagement.Tasks.V2012
{
    /// <summary>
    /// Reads the 2012 data of a configuration database (the tables DbSettingsDao.Remove2012Data
    /// drops). ApplicationSettings is a name/value table whose "Repositories" value is an XML
    /// list of repositories (name and connection string) and whose "Layouts" value is the
    /// Layouts.2012.xml document; DexSyncJob and Publish hold one job a row.
    /// </summary>
    public static class V2012XmlHelper
    {
        public static Upgrade12Bundle Extract(UpgradeInvestigationResult config)
        {
            // Returns null rather than an empty bundle; V2012UpgradeTask substitutes an empty
            // bundle.
            if (config == null || string.IsNullOrWhiteSpace(config.ConnectionString))
                return null;

            var bundle = new Upgrade12Bundle();
            // All three tables are read in turn over this one connection, which is disposed when
            // reading ends, including on error.
            using (var connection = CreateConnection(config.Category, config.ConnectionString))
            {
                connection.Open();

                foreach (var setting in ReadTable(connection, "ApplicationSettings"))
                {
                    // Several column names are tried in order and the first non-null value wins; a
                    // row with none of the value columns gets an empty value and is skipped.
                    var name = Text(setting, "Name", "SettingName", "Key");
                    var value = Text(setting, "Value", "SettingValue", "Xml");
                    if (string.IsNullOrWhiteSpace(value))
                        continue;

                    // Text never returns null, so a row without a name column reaches neither
                    // branch.
                    if (name.Equals("Repositories", StringComparison.OrdinalIgnoreCase))
                    {
                        // Repository elements are collected at any depth; malformed XML makes
                        // XDocument.Parse throw out of Extract.
                        bundle.Repositories.AddRange(XDocument.Parse(value).Descendants("Repository").Select(p => new Repository12
                        {
                            Repository = Attribute(p, "Name"),
                            ConnectionString = Attribute(p, "ConnectionString"),
                        }));
                    }
                    else if (name.Equals("Layouts", StringComparison.OrdinalIgnoreCase))
                    {
                        // If several rows are named Layouts, the last one read wins.
                        bundle.LayoutXml = value;
                    }
                }

                bundle.Syncs.AddRange(ReadTable(connection, "DexSyncJob").Select(p => new SyncJob12
                {
                    MachineName = Text(p, "MachineName"),
                    Options = new SyncJobOptions12
                    {
                        JobCode = Text(p, "JobCode"),
                        DisplayName = Text(p, "DisplayName"),
                        IsJobDisabled = Flag(p, "IsDisabled"),
                    }
                }));

                // Missing columns give empty text or false, so every row yields a job.
                bundle.PublishJobs.AddRange(ReadTable(connection, "Publish").Select(p => new PublishJob12
                {
                    JobCode = Text(p, "JobCode"),
                    DisplayName = Text(p, "DisplayName"),
                    MachineName = Text(p, "MachineName"),
                    IsDisabled = Flag(p, "IsDisabled"),
                }));
            }
            return bundle;
        }

        /// <summary>
        /// Warning 618, the use of an obsolete type, is silenced for OracleClient; every category
        /// other than Oracle gets a SQL Server connection.
        /// </summary>
        private static DbConnection CreateConnection(DbProviderCategory category, string connectionString)
        {
#pragma warning disable 618
            if (category == DbProviderCategory.Oracle)
                return new OracleConnection(connectionString);
#pragma warning restore 618
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Reads every row into memory; DBNull becomes null, and column lookups ignore case.
        /// </summary>
        private static List<Dictionary<string, object>> ReadTable(DbConnection connection, string table)
        {
            var rows = new List<Dictionary<string, object>>();
            using (var command = connection.CreateCommand())
            {
                // The table names come only from the constants in Extract.
                command.CommandText = "SELECT * FROM " + table;
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var row = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (int i = 0; i < reader.FieldCount; i++)
                            row[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Example: with Name null and SettingName "Repositories", Text(row, "Name", "SettingName",
        /// "Key") returns "Repositories"; with none of them present, it returns "".
        /// </summary>
        private static string Text(Dictionary<string, object> row, params string[] columns)
        {
            foreach (var column in columns)
            {
                object value;
                if (row.TryGetValue(column, out value) && value != null)
                    return Convert.ToString(value);
            }
            return string.Empty;
        }

        private static bool Flag(Dictionary<string, object> row, string column)
        {
            object value;
            // An absent or null value means false. Otherwise Convert.ToBoolean decides, so 0 and 1
            // give false and true, and text other than true or false throws.
            return row.TryGetValue(column, out value) && value != null && Convert.ToBoolean(value);
        }

        /// <summary>
        /// An attribute wins over a child element of the same name; with neither, the result is an
        /// empty string.
        /// </summary>
        private static string Attribute(XElement element, string name)
        {
            var attribute = element.Attribute(name);
            if (attribute != null)
                return attribute.Value;
            var child = element.Element(name);
            return child == null ? string.Empty : child.Value;
        }
    }
}
