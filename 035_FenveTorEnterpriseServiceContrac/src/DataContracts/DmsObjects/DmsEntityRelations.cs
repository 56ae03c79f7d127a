/*
 * Models links from a DMS entity to a related one, identified by global ID and revision number: a
 * tag-to-document link, a named typed reference with direction and part flag, and a project copy
 * with area ID and release state. The abstract base holds the shared identifier pair, and each
 * copy constructor passes through the base before filling its own properties.
 */
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    [Serializable]
    public abstract class DmsEntityRelation
    {
        public DmsEntityRelation() { }

        /// <summary>
        /// Copies both shared identifiers; item must not be null.
        /// </summary>
        public DmsEntityRelation(DmsEntityRelation item) { RelatedGlobalID = item.RelatedGlobalID; RelatedRevisionNumber = item.RelatedRevisionNumber; }

        public string RelatedGlobalID { get; set; }

        public string RelatedRevisionNumber { get; set; }
        
    }

    [Serializable]
    public class DmsTagDocRelation : DmsEntityRelation
    {
        public DmsTagDocRelation() { }
    }

    [Serializable]
    public class DmsEntityReference : DmsEntityRelation
    {
        public DmsEntityReference() { }

        /// <summary>
        /// Copies the base identifiers first, then every reference property, so the copy matches
        /// item field for field.
        /// </summary>
        public DmsEntityReference(DmsEntityReference item)
            : base(item)
        {
            Name = item.Name;
            TypeName = item.TypeName;
            TypeDisplayName = item.TypeDisplayName;
            Direction = item.Direction;
            IsPart = item.IsPart;
            RelatedDocumentNumber = item.RelatedDocumentNumber;
        }

        public string Name { get; set; }

        public string TypeName { get; set; }

        public string TypeDisplayName { get; set; }

        public bool IsPart { get; set; }

        public DmsEntityReferenceDirection Direction { get; set; }

        public string RelatedDocumentNumber { get; set; }
    }

    [Serializable]
    public class DmsEntityProjectCopyRelation : DmsEntityRelation
    {
        public DmsEntityProjectCopyRelation() { }

        public DmsEntityProjectCopyRelation(DmsEntityProjectCopyRelation item) : base(item)
        {
            RelatedGlobalID = item.RelatedGlobalID;
            ProjectAreaID = item.ProjectAreaID;
            this.IsReleased = item.IsReleased;
        }

        public string ProjectAreaID { get; set; }

        public bool IsReleased { get; set; }
    }
}
