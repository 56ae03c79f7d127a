/*
 * Turns a Meridian document revision's incoming and outgoing document references into flat DRecord
 * rows laid out as in Columns, and offers static getters that read those rows back by column name.
 * Read queries both reference directions through the vault API using the DocRefColumnsNames column
 * set. It builds each row so that SourceID and DestinationID depend on the direction, and appends
 * it to a list the caller owns. Only references whose type matches the configured master project
 * copy type get the project copy's active status as IsPcReleased. RemoveDuplicates can then thin
 * the gathered list.
 */
using FenveTor.MeridianToExplorer.Common;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Common.Support;
using FenveTor.MeridianToExplorer.Meridian.Support;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Server;
using System;
using System.Collections.Generic;

namespace FenveTor.MeridianToExplorer.Meridian.Readers
{
    public class DocumentReferenceReader
    {
        /// <summary>
        /// Column layout of every record Read builds; the value order in Read and the index found
        /// by IndexOfIsPcReleased both depend on this order, so moving or adding a column means
        /// changing both.
        /// </summary>
        public static List<DColumn> Columns = new List<DColumn>()
            { new DColumn("SourceID", DataType.String),
                new DColumn("SourceVersionID", DataType.String),
                new DColumn("DestinationID", DataType.String),
                new DColumn("DestinationVersionID", DataType.String),
                new DColumn("DocRefTypeName", DataType.String),
                new DColumn("DocRefName", DataType.String),
                new DColumn("IsPcReleased", DataType.Boolean)
            };
        public static List<DColumn> DocRefColumns = new List<DColumn>() { 
                    new DColumn("&XC4900001716F11D1B47B000000000000%.%X14DD99E1520311D10000000000000000*", DataType.String),
                    new DColumn("&XC4900001716F11D1B47B000000000000*.%X14DD99E1520311D10000000000000000*", DataType.String) };
        /// <summary>
        /// Holds the same two column names as DocRefColumns, as plain strings, because the
        /// reference queries in Read take string names.
        /// </summary>
        public static List<string> DocRefColumnsNames = new List<string>() { "&XC4900001716F11D1B47B000000000000%.%X14DD99E1520311D10000000000000000*", "&XC4900001716F11D1B47B000000000000*.%X14DD99E1520311D10000000000000000*" };
        private MeridianVaultConfiguration Configuration { get; }

        public DocumentReferenceReader(MeridianVaultConfiguration configuration)
        {
            Configuration = configuration;
        }
        /// <summary>
        /// Returns the SourceID value as text, or null when the record or the value is null; the
        /// getters below follow the same pattern for their own columns.
        /// </summary>
        public static string GetSourceId(DRecord record)
        {
            if (record == null)
            {
                return null;
            }
            var id = record.Values[Columns.GetSourcePropertyIndex("SourceID")];
            if (id == null)
            {
                return null;
            }
            return id.ToString();
        }
        public static string GetDestinationId(DRecord record)
        {
            if (record == null)
            {
                return null;
            }
            var id = record.Values[Columns.GetSourcePropertyIndex("DestinationID")];
            if (id == null)
            {
                return null;
            }
            return id.ToString();
        }
        public static string GetSourceRevisionId(DRecord record)
        {
            if (record == null)
            {
                return null;
            }
            var id = record.Values[Columns.GetSourcePropertyIndex("SourceVersionID")];
            if (id == null)
            {
                return null;
            }
            return id.ToString();
        }
        public static string GetDestinationRevisionId(DRecord record)
        {
            if (record == null)
            {
                return null;
            }
            var id = record.Values[Columns.GetSourcePropertyIndex("DestinationVersionID")];
            if (id == null)
            {
                return null;
            }
            return id.ToString();
        }
        public static string GetDocRefTypeName(DRecord record)
        {
            if (record == null)
            {
                return null;
            }
            var id = record.Values[Columns.GetSourcePropertyIndex("DocRefTypeName")];
            if (id == null)
            {
                return null;
            }
            return id.ToString();
        }
        /// <summary>
        /// Appends one record per usable reference to allRefs, incoming references first and then
        /// outgoing; allRefs is never cleared, so repeated calls accumulate, and documentId and
        /// revisionId only feed the warning text.
        /// </summary>
        public void Read(string documentId, string revisionId, BCDocument revision, List<DRecord> allRefs)
        {
            Dictionary<string, string> refTypesById = Configuration.DocumentReferenceTypesNamesByID;
            string masterProjectCopyRefTypeName = Configuration.MasterProjectCopyRefTypeName;

            // Positions 5 and 8 hold the two document IDs and both must be present. Position 4 is
            // a type ID looked up in refTypesById, and an ID missing from that dictionary throws.
            // Position 3 is an optional name that falls back to the type name.
            Action<object[], bool> addReferenceRecord = (values, incomming) =>
            {
                if (values[5].IsNullOrDbNull() || values[8].IsNullOrDbNull())
                {
                    LogFacade.WriteWarning("Invalid reference skipped for document (" + documentId + ") revision (" + revisionId + ")", FenveTor.Logging.LogCategory.Services);
                    return;
                }
                var refTypeName = refTypesById[(values[4].ToString())];
                var refName = values[3].IsNullOrDbNull() ? refTypeName : (values[3].ToString());
                // A row with "A" at position 5 and "B" at position 8 gives SourceID B and
                // DestinationID A when incoming, and the reverse when outgoing; the version
                // columns take the row's last two positions in the same order either way.
                var sourceId = incomming ? values[5] : values[8];
                var destinationId = incomming ? values[8] : values[5];

                // Stays null unless the type matches the master project copy type, so every other
                // reference stores null for IsPcReleased.
                object isReleased = null;
                var reference = new DRecord(new object[] { sourceId, values[values.Length - 2], destinationId, values[values.Length - 1],
                    refTypeName, refName });
                if (refTypeName.EqualsCi(masterProjectCopyRefTypeName))
                {
                    BCTracePerDocument.TraceAction("ProjectCopyRef", () =>
                    {
                        // For an incoming reference the project copy is the source document,
                        // loaded by ID; for an outgoing one it is the revision itself.
                        BCDocument projectCopy = incomming ? (revision.Versionable.Repository.GetFSObject(sourceId.ToString()) as BCDocument) : revision;
                        isReleased = IsReleased(projectCopy);
                    });
                }
                // Appended as the seventh value so it lands at index 6, where Columns puts
                // IsPcReleased.
                reference.Values.Add(isReleased);

                allRefs.Add(reference);
            };
            BCTracePerDocument.TraceAction("IncomingDocRefsEx", () =>
            {
                SearchQueryUtils.GetMultipleRowColumns(revision?.IncomingDocRefsEx(DocRefColumnsNames).TableView,
                                                       rowColumns => addReferenceRecord(rowColumns, true));
            });
            BCTracePerDocument.TraceAction("OutgoingDocRefsEx", () =>
            {
                SearchQueryUtils.GetMultipleRowColumns(revision?.OutgoingDocRefsEx(DocRefColumnsNames).TableView,
                                                       rowColumns => addReferenceRecord(rowColumns, false));
            });
        }

        /// <summary>
        /// Null when the status property is null or DBNull, true when it converts to 1, and false
        /// otherwise, including when conversion throws: "1" gives true, 2 gives false, "abc" gives
        /// false.
        /// </summary>
        private static object IsReleased(BCDocument projectCopy)
        {
            var value = projectCopy.Versionable.Repository.LoadPropertyValue(projectCopy, "ICProjectCopyPropertySet._ACTIVESTATUS");
            if (value == null || value is DBNull)
            {
                return null;
            }
            try
            {
                return Convert.ToInt32(value) == 1;
            }
            catch (Exception)
            {

            }
            return false;
        }

        public static int IndexOfIsPcReleased => Columns.FindIndex(p => p.ColumnName.Equals("IsPcReleased"));
        /// <summary>
        /// A null IsPcReleased counts as not released; any other value must be a boolean or the
        /// cast throws.
        /// </summary>
        public static bool IsReleased(DRecord reference)
        {
            var value = reference.Values[IndexOfIsPcReleased];
            return value != null && (bool)value;
        }

        /// <summary>
        /// Lazily yields references in input order, keeping the first record for each distinct
        /// ToString text and skipping the later ones.
        /// </summary>
        public static IEnumerable<DRecord> RemoveDuplicates(IEnumerable<DRecord> references)
        {
            var knownReferenceKeys = new HashSet<string>();
            foreach (var reference in references)
            {
                var key = reference.ToString();
                if (knownReferenceKeys.Add(key))
                {
                    yield return reference;
                }
            }
        }
    }
}
