/*
 * Adds missing user names to a user table and returns a map from each stored name to its ID.
 * CreateTemporaryTable must run first, because ImportUsers uploads into MainTempTable. ImportUsers
 * then merges the temp rows into the real table and reads the whole table back. Derived classes
 * supply the table name and may override the merge step. The returned dictionary's keys are
 * trimmed and upper-cased. When the database collation ignores accents, the dictionary uses the
 * comparer defined here, so its lookups match names the same way the database does.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FenveTor.MeridianToExplorer.Common.DataObjects;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Common.DataObjects.ValueProviders;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Common.Utilities;
using System.Data;
using System.Linq;
// Left out: no part holds this namespace and nothing here uses it. using FenveTor.MeridianToExplorer.Explorer.DataTransferObjects.Constants;

namespace FenveTor.MeridianToExplorer.Explorer.DataAccess.Tables
{
    /// <summary>
    /// Equals ignores case and non-spacing marks. GetHashCode makes the same reduction, stripping
    /// accents and upper-casing, so strings that are equal here also hash alike, as a Dictionary
    /// needs.
    /// </summary>
    public class CaseAccentInsensitiveEqualityComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Compare(x, y, System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreNonSpace) == 0;
        }

        public int GetHashCode(string obj)
        {
            if (obj == null) return 0;

            return RemoveDiacritics(obj).ToUpperInvariant().GetHashCode();
        }

        /// <summary>
        /// removes accents from characters: é -> e
        /// </summary>
        private string RemoveDiacritics(string text)
        {
            // FormD splits a letter such as é into e plus a combining accent, the filter drops the
            // accent, and FormC recomposes whatever remains.
            return new string(text.Normalize(NormalizationForm.FormD)
                .Where(ch => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(ch)
                    != System.Globalization.UnicodeCategory.NonSpacingMark)
                .ToArray()).Normalize(NormalizationForm.FormC);
        }
    }

    public abstract class UserTable : TableBase
    {
        public static class ColumnName
        {
            public const string Name = "Name";
        }

        /// <summary>
        /// Both the merge target and the final SELECT use this name.
        /// </summary>
        protected abstract string UserTableName { get; }

        protected UserTable(IRepositoryDao dao) : base(dao)
        {
        }

        protected TemporaryTable MainTempTable { get; set; }

        /// <summary>
        /// Dereferences MainTempTable, so it throws until CreateTemporaryTable has run.
        /// </summary>
        private string TempTableName => MainTempTable.TableName;

        public void CreateTemporaryTable()
        {
            // The third argument is the same column name that ImportUsers gives its DTable, which
            // links the uploaded column to the temp table's Name column.
            MainTempTable = CreateTemporaryTable("UserTable",
                new MappedDColumn(ColumnName.Name, DataType.String, "CommonPropertySet._INTERNALNAME")
                ); ;
        }

        public Dictionary<string, int> ImportUsers(IEnumerable<string> userNames)
        {
            var dataTable = new DTable();
            dataTable.SetColumns(new List<DColumn>()
            {
                new DColumn("CommonPropertySet._INTERNALNAME", DataType.String)
            });
            // With null input an empty table is uploaded; the merge then adds nothing, and the
            // mapping of the users already stored is still returned.
            if (userNames != null)
            {
                foreach (var name in userNames)
                {
                    var record = new DRecord();
                    record.AddValue(name, null);

                    dataTable.AppendRecord(record);
                }
            }

            UploadDataToTempTable(MainTempTable, dataTable);
            this.ImportUsers();

            return LoadUserNameIdMapping(Dao.AccentInsensitiveCollation);
        }

        protected Dictionary<string, int> LoadUserNameIdMapping(bool AccentInsensitive)
        {
            // Under accent-insensitive collation, keys such as "JOSE" and "JOSÉ" collide, so only
            // one of them is kept.
            var mapping = AccentInsensitive ? new Dictionary<string, int>(new CaseAccentInsensitiveEqualityComparer())
                : new Dictionary<string, int>();
            Dao.ExecuteReader(
                @"SELECT Name,ID FROM " + UserTableName,
                reader =>
                {
                    // Rows with a null or empty name are skipped and never appear in the map.
                    if (reader.IsDBNull(0))
                    {
                        return;
                    }
                    var name = reader.GetString(0);
                    if (string.IsNullOrEmpty(name))
                    {
                        return;
                    }

                    var id = reader.GetInt32(1);
                    // Callers must look names up in this normalized form: " alice " is stored as
                    // "ALICE", and the default comparer is case-sensitive.
                    var trimmedKey = name.Trim().ToUpperInvariant();
                    // The first row read wins: "Bob" with ID 3 followed by "BOB " with ID 7 both
                    // reduce to "BOB", which keeps 3.
                    if (!mapping.ContainsKey(trimmedKey))
                    {
                        mapping.Add(trimmedKey, id);
                    }
                }
            );

            return mapping;
        }

        /// <summary>
        /// Insert new users from the temp table
        /// </summary>
        protected virtual void ImportUsers()
        {
            // Inserts each temp-table name that has no exact match in the target, marked active
            // and not created by the profile provider; no update columns are set, so existing rows
            // stay unchanged.
            var commandBuilder = new BCMergeCommandBuilder(Dao, UserTableName, null);
            commandBuilder.Source = @"SELECT Name AS Name, 1 AS ISACTIVE, 0 AS CreatedByProfileProvider FROM " + TempTableName;
            commandBuilder.On = "target.Name = source.Name";
            commandBuilder.WhenNotMatchedInsertColumns = new[] { "Name", "ISACTIVE", "CreatedByProfileProvider" };

            Execute(commandBuilder);
        }
    }
}
