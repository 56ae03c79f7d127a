/*
 * Holds one link between a master document and a project copy, and collapses repeated links into
 * flat DRecord rows. MergeDuplicateRelations groups relations by master and project copy ID and
 * folds each later duplicate into the first one seen. It then converts the survivors with
 * ToDRecord, whose value order matches Columns.
 */
using FenveTor.MeridianToExplorer.Common.DataObjects;
using System.Collections.Generic;
using System.Linq;


namespace FenveTor.MeridianToExplorer.Meridian.Readers
{
    public class MasterProjectCopyRelation
    {
        public string ProjectCopyId { get; set; }
        public bool IsReleased { get; set; }

        public string MasterId { get; set; }
        public string MasterOriginalRevisionId { get; set; }
        public string MasterReleaseRevisionId { get; set; }
        /// <summary>
        /// Value order must stay in step with Columns below, since records are read by column
        /// position.
        /// </summary>
        public DRecord ToDRecord() => new DRecord(new object[] { ProjectCopyId,                                                                  MasterId,
                                                  MasterOriginalRevisionId,                                                               MasterReleaseRevisionId,
                                                  IsReleased });

        public static List<DColumn> Columns = new List<DColumn>()
        {new DColumn("ProjectCopyID", DataType.String),
            new DColumn("MasterID", DataType.String),
            new DColumn("MasterOriginalRevisionID", DataType.String),
            new DColumn("MasterReleaseRevisionID", DataType.String),
            new DColumn("IsPcReleased", DataType.Boolean)
        };
        public enum ProjectCopyStatus
        {
            None,
            ActiveProjectCopy,
            ReleasedToMaster
        }

        /// <summary>
        /// Returns one record per MasterId and ProjectCopyId pair, with the IDs compared
        /// case-insensitively. The first relation seen for a pair is kept and changed in place, so
        /// the caller's objects are modified. For example, a released first relation with an empty
        /// release revision, then a released one with "R2", gives R2. A third, unreleased one then
        /// sets it to null and IsReleased to false.
        /// </summary>
        public static List<DRecord> MergeDuplicateRelations(IEnumerable<MasterProjectCopyRelation> all)
        {
            var dictionary = new Dictionary<string, MasterProjectCopyRelation>(System.StringComparer.OrdinalIgnoreCase);
            foreach (MasterProjectCopyRelation relation in all)
            {
                var key = relation.MasterId + ";" + relation.ProjectCopyId;
                if (dictionary.ContainsKey(key))
                {
                    var oldRelation = dictionary[key];
                    // Keeps a release revision only while every duplicate so far is released; a
                    // single unreleased duplicate clears it for good, because the merged relation
                    // then counts as unreleased and fails this test from then on.
                    if (oldRelation.IsReleased && relation.IsReleased)
                    {
                        //don't override (assuming iteration follows the reference order and this reference is more recent)
                        if (string.IsNullOrEmpty(oldRelation.MasterReleaseRevisionId))
                        {
                            oldRelation.MasterReleaseRevisionId = relation.MasterReleaseRevisionId;
                        }
                    }
                    else
                    {
                        oldRelation.MasterReleaseRevisionId = null;
                        oldRelation.IsReleased = false;
                    }

                    // The original revision comes from the first relation that has one, whatever
                    // its release state.
                    if (string.IsNullOrEmpty(oldRelation.MasterOriginalRevisionId))
                    {
                        oldRelation.MasterOriginalRevisionId = relation.MasterOriginalRevisionId;
                    }
                }
                else
                {
                    dictionary.Add(key, relation);
                }

            }
            return dictionary.Values.Select(p => p.ToDRecord()).ToList();
        }
    }
}
