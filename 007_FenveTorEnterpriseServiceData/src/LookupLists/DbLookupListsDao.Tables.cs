/*
 * Implements the lookup list operations with plain SQL against fixed and scheme-named tables, for
 * subclasses to call from their provider overrides. The merge reads the whole lookup table into a
 * code-to-label map and compares it with the incoming items to build a change list. It then runs
 * one command per change on the same connection and transaction, and commits only after all of
 * them succeed. Document type properties are rewritten as a whole: a delete, then one insert per
 * item. They are read back with GUID columns normalised through ReadGuid, while project types only
 * have their IsEnable flag changed by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using FenveTor.EnterpriseService.Contracts.DataContracts.LookupLists;

namespace FenveTor.EnterpriseService.Data.LookupLists
{
    /// <summary>
    /// Plain-SQL forms of the provider methods, for the tables of the DAO's schema script:
    /// BCMeridianDocumentTypeProperties (portal document types and their properties) and
    /// BCMeridianProjectTypes.
    /// </summary>
    public abstract partial class DbLookupListsDao
    {
        /// <summary>
        /// Shared by the insert and the full select, so this column order must match the insert's
        /// nine VALUES placeholders and the reader ordinals 0 to 8 in
        /// GetDocumentTypePropertiesCore; reordering it breaks both.
        /// </summary>
        private const string DocumentTypePropertiesColumns = "DocumentTypeInternalName, PropertyInternalName, PropertyDisplayName, PropertyVisible, PropertyRequired, M360PropertyName, M360PropertyId, M360DocumentTypeId, M360BaseDocumentTypeId";

        /// <summary>
        /// Merges code/label pairs into the scheme's table in one transaction: new codes are
        /// inserted, changed labels updated and, with withSource, codes missing from items deleted.
        /// Each change is returned with the action name "INSERT", "UPDATE" or "DELETE".
        /// </summary>
        protected List<MergeLookupListItem> MergeSimpleLookupListCore(SimpleLookupListScheme schema, Dictionary<string, string> items, bool withSource)
        {
            var changes = new List<MergeLookupListItem>();
            using (var connection = CreateAndOpenDbConnection())
            using (var tx = connection.BeginTransaction())
            {
                // Maps each stored code to its label; if a code appears in two rows, the row read
                // later wins.
                var existing = new Dictionary<string, string>();
                using (var command = CreateDbCommand(connection, tx))
                {
                    // The label is selected first, so ordinal 1 is the code and ordinal 0 the
                    // label. Table and column names come from the scheme and go into the SQL text
                    // itself.
                    command.CommandText = $"SELECT {schema.LabelColumnName}, {schema.CodeColumnName} FROM {schema.TableName}";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            existing[GetString(reader, 1, string.Empty)] = GetString(reader, 0, string.Empty);
                    }
                }

                foreach (var item in items)
                {
                    string label;
                    // Example: with stored {A: Alpha, B: Beta, D: Delta} and items {A: Alpha, B:
                    // Bravo, C: Charlie}, A yields nothing, B an UPDATE from Beta to Bravo and C
                    // an INSERT. D becomes a DELETE only when withSource is set. Labels are
                    // compared with case-sensitive string inequality.
                    if (!existing.TryGetValue(item.Key, out label))
                        changes.Add(new MergeLookupListItem { Action = "INSERT", CodeInserted = item.Key, LabelInserted = item.Value });
                    else if (label != item.Value)
                        changes.Add(new MergeLookupListItem { Action = "UPDATE", CodeInserted = item.Key, LabelInserted = item.Value, CodeDeleted = item.Key, LabelDeleted = label });
                }
                if (withSource)
                {
                    changes.AddRange(existing.Where(p => !items.ContainsKey(p.Key))
                        .Select(p => new MergeLookupListItem { Action = "DELETE", CodeDeleted = p.Key, LabelDeleted = p.Value }));
                }

                // Changes run in list order: inserts and updates in the order the items are
                // enumerated, then the deletes.
                foreach (var change in changes)
                {
                    using (var command = CreateDbCommand(connection, tx))
                    {
                        // A DELETE binds the code from CodeDeleted; INSERT and UPDATE bind
                        // CodeInserted, which for an UPDATE equals CodeDeleted.
                        var code = AddParameterWithValue(command, "Code", change.Action == "DELETE" ? change.CodeDeleted : change.CodeInserted);
                        // Deletes add no Label parameter, so their statement carries only the code
                        // placeholder.
                        var label = change.Action == "DELETE" ? null : AddParameterWithValue(command, "Label", change.LabelInserted);
                        // The placeholder text returned by AddParameterWithValue is spliced into
                        // the SQL, keeping the values themselves as parameters.
                        command.CommandText =
                            change.Action == "INSERT" ? $"INSERT INTO {schema.TableName} ({schema.LabelColumnName}, {schema.CodeColumnName}) VALUES ({label}, {code})" :
                            change.Action == "UPDATE" ? $"UPDATE {schema.TableName} SET {schema.LabelColumnName} = {label} WHERE {schema.CodeColumnName} = {code}" :
                            $"DELETE FROM {schema.TableName} WHERE {schema.CodeColumnName} = {code}";
                        command.ExecuteNonQuery();
                    }
                }

                // If any statement throws, Commit is never reached, and disposing the uncommitted
                // transaction rolls back every change. When nothing differs, the list is empty and
                // only the read has run.
                tx.Commit();
            }
            return changes;
        }

        /// <summary>
        /// Replaces the stored document type properties with the given ones in one transaction.
        /// </summary>
        protected void UpdateDocumentTypePropertiesCore(List<DocumentTypePropertyItem> dtpItems)
        {
            // The delete is first in the list, so afterwards the table holds exactly dtpItems; an
            // empty list leaves the table empty.
            var commands = new List<Action<IDbCommand>> { command =>
            {
                command.CommandText = "DELETE FROM BCMeridianDocumentTypeProperties";
                command.ExecuteNonQuery();
            } };
            // The two flags are stored as 1 or 0; each item contributes one insert action.
            commands.AddRange(dtpItems.Select(item => (Action<IDbCommand>)(command =>
            {
                command.CommandText = string.Format("INSERT INTO BCMeridianDocumentTypeProperties ({0}) VALUES ({1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9})",
                    DocumentTypePropertiesColumns,
                    AddParameterWithValue(command, "DocType", item.DocumentTypeInternalName),
                    AddParameterWithValue(command, "PropName", item.PropertyInternalName),
                    AddParameterWithValue(command, "PropDisplayName", item.PropertyDisplayName),
                    AddParameterWithValue(command, "PropVisible", item.PropertyVisible ? 1 : 0),
                    AddParameterWithValue(command, "PropRequired", item.PropertyRequired ? 1 : 0),
                    AddParameterWithValue(command, "M360PropName", item.M360PropertyName),
                    AddParameterWithValue(command, "M360PropId", item.M360PropertyId),
                    AddParameterWithValue(command, "M360DocTypeId", item.M360DocumentTypeId),
                    AddParameterWithValue(command, "M360BaseDocTypeId", item.M360BaseDocumentTypeId));
                command.ExecuteNonQuery();
            })));
            ExecuteCommandsInTransaction(commands.ToArray());
        }

        /// <summary>
        /// Reads every stored property row. NULL property or document type IDs become Guid.Empty,
        /// while a NULL base type ID stays null; the flags fall back to false.
        /// </summary>
        protected List<DocumentTypePropertyItem> GetDocumentTypePropertiesCore()
        {
            var result = new List<DocumentTypePropertyItem>();
            ExecuteCommand(command =>
            {
                command.CommandText = $"SELECT {DocumentTypePropertiesColumns} FROM BCMeridianDocumentTypeProperties";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new DocumentTypePropertyItem
                        {
                            DocumentTypeInternalName = GetString(reader, 0, string.Empty),
                            PropertyInternalName = GetString(reader, 1, string.Empty),
                            PropertyDisplayName = GetString(reader, 2, string.Empty),
                            PropertyVisible = GetBoolean(reader, 3, false),
                            PropertyRequired = GetBoolean(reader, 4, false),
                            M360PropertyName = GetString(reader, 5, string.Empty),
                            M360PropertyId = ReadGuid(reader, 6) ?? Guid.Empty,
                            M360DocumentTypeId = ReadGuid(reader, 7) ?? Guid.Empty,
                            M360BaseDocumentTypeId = ReadGuid(reader, 8),
                        });
                    }
                }
            });
            return result;
        }

        /// <summary>
        /// The document types among the stored properties, each once.
        /// </summary>
        protected List<DocumentTypeItem> GetDocumentTypesCore()
        {
            var result = new List<DocumentTypeItem>();
            ExecuteCommand(command =>
            {
                // DISTINCT covers the name and both IDs, so a name stored with differing IDs
                // across rows yields more than one item.
                command.CommandText = "SELECT DISTINCT DocumentTypeInternalName, M360DocumentTypeId, M360BaseDocumentTypeId FROM BCMeridianDocumentTypeProperties";
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        result.Add(new DocumentTypeItem
                        {
                            DocumentTypeInternalName = GetString(reader, 0, string.Empty),
                            M360DocumentTypeId = ReadGuid(reader, 1) ?? Guid.Empty,
                            M360BaseDocumentTypeId = ReadGuid(reader, 2),
                        });
                    }
                }
            });
            return result;
        }

        /// <summary>
        /// Sets IsEnable of the named project types; names not stored are not added.
        /// </summary>
        protected void UpdateProjectTypeIsEnableCore(Dictionary<string, bool> items)
        {
            // One UPDATE per entry, with the flag as 1 or 0; a name matching no row updates
            // nothing and raises no error.
            ExecuteCommandsInTransaction(items.Select(item => (Action<IDbCommand>)(command =>
            {
                command.CommandText = string.Format("UPDATE BCMeridianProjectTypes SET IsEnable = {0} WHERE Name = {1}",
                    AddParameterWithValue(command, "IsEnable", item.Value ? 1 : 0),
                    AddParameterWithValue(command, "Name", item.Key));
                command.ExecuteNonQuery();
            })).ToArray());
        }

        /// <summary>
        /// A GUID column: uniqueidentifier on SQL Server, text on Oracle; NULL gives null.
        /// </summary>
        private static Guid? ReadGuid(IDataReader reader, int ordinal)
        {
            if (reader.IsDBNull(ordinal))
                return null;
            var value = reader.GetValue(ordinal);
            // A boxed Guid is returned as is; any other value is parsed from its text, and text
            // not in a GUID format makes the Guid constructor throw.
            return value is Guid ? (Guid)value : new Guid(value.ToString());
        }
    }
}
