/*
 * Collects a worker's results as concurrent stacks of DRecord per document and per revision, plus
 * master/project copy relations, so several threads can push results at once. The constructor
 * creates every stack, so callers can push without null checks.
 */
using System.Collections.Concurrent;
using FenveTor.MeridianToExplorer.Common.DataObjects;
using FenveTor.MeridianToExplorer.Meridian.Readers;

namespace FenveTor.MeridianToExplorer.Meridian.Support
{
    public class WorkerOutput
    {
        public ConcurrentStack<DRecord> PropertiesPerDocument { get; set; }
        public ConcurrentStack<DRecord> SystemPropertiesPerRevision;
        public ConcurrentStack<DRecord> CustomPropertiesPerRevision;
        public ConcurrentStack<DRecord> ContentItemsPerRevision;
        public ConcurrentStack<DRecord> ReferencesPerRevision;
        public ConcurrentStack<MasterProjectCopyRelation> ProjectCopyRelationsPerRevision;

        /// <summary>
        /// All six collections start empty; because they are stacks, enumerating them yields items
        /// last-pushed first, not in the order they were added.
        /// </summary>
        public WorkerOutput()
        {
            PropertiesPerDocument = new ConcurrentStack<DRecord>();
            ContentItemsPerRevision = new ConcurrentStack<DRecord>();
            ReferencesPerRevision = new ConcurrentStack<DRecord>();
            CustomPropertiesPerRevision = new ConcurrentStack<DRecord>();
            SystemPropertiesPerRevision = new ConcurrentStack<DRecord>();
            ProjectCopyRelationsPerRevision = new ConcurrentStack<MasterProjectCopyRelation>();
        }
    }
}
