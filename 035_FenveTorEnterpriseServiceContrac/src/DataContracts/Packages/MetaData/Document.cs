/*
 * Holds a document's metadata: number, revision, name, type name and display name, global ID,
 * workflow state, issue reason and a portal-change flag, plus lists of property values, files and
 * child file references. Both constructors create all three lists, and the copy constructor then
 * fills two of them from another document.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages.MetaData
{
    [Serializable]
    public class Document
    {
        /// <summary>
        /// Defaults to false and is carried over by the copy constructor.
        /// </summary>
        [DataMember]
        public bool IsChangedByPortal = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public Document()
        {
            Properties = new List<PropertyValue>();
            Files = new List<File>();
            ChildReferences = new List<FileReference>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public Document(Document org)
        {
            // The copy is shallow: the new lists hold the same PropertyValue and File objects as
            // org, so changing one of those objects shows in both documents; a null org throws
            // NullReferenceException.
            Properties = new List<PropertyValue>();
            Files = new List<File>();
            // ChildReferences starts empty here and is not copied from org.
            ChildReferences = new List<FileReference>();
            DocumentName = org.DocumentName;
            DocumentNumber = org.DocumentNumber;
            Files.AddRange(org.Files);
            Properties.AddRange(org.Properties);
            RevisionNumber = org.RevisionNumber;
            TypeName = org.TypeName;
            TypeDisplayName = org.TypeDisplayName;
            GlobalID = org.GlobalID;
            WorkflowState = org.WorkflowState;
            IsChangedByPortal = org.IsChangedByPortal;
            IssueReason = org.IssueReason;
        }

        [DataMember]
        public string DocumentNumber { get; set; }

        [DataMember]
        public string RevisionNumber { get; set; }

        [DataMember]
        public string DocumentName { get; set; }

        [DataMember]
        public string TypeName { get; set; }

        [DataMember]
        public string TypeDisplayName { get; set; }

        [DataMember]
        public string GlobalID { get; set; }

        [DataMember]
        public string WorkflowState { get; set; }

        [DataMember]
        public string IssueReason { get; set; }

        /// <summary>
        /// The setter is private, so callers add to this list rather than replace it.
        /// </summary>
        [DataMember]
        public List<PropertyValue> Properties { get; private set; }

        [DataMember]
        public List<File> Files { get; private set; }

        /// <summary>
        /// Unlike the other members it has no DataMember attribute and has a public setter, so
        /// callers may replace the list or set it to null.
        /// </summary>
        public List<FileReference> ChildReferences { get; set; }
    }
}
