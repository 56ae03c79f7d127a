/*
 * Defines the records exchanged for a document import: a package header, one row per document, one
 * row per reference, and the input and output of the task that imports a package by its ID. The
 * rows and the task input each carry a PackageID. A document row holds a default action and an
 * optional user action, and GetActionToPerform decides which of them applies. After processing,
 * the row stores the action actually taken in ActionPerformed, which HasBeenImported reads to
 * report whether the document went in.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using System;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Packages
{
    [Serializable]
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class ImportPackage
    {
        public ImportPackage() { }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int CreatedByUserID { get; set; }

        [DataMember]
        public ImportPackageState Status { get; set; }

        [DataMember]
        public string StatusMessage { get; set; }

        [DataMember]
        public string ExecutionID { get; set; }

        [DataMember]
        public DateTime ReceivedDate { get; set; }

        [DataMember]
        public string InputFilePath { get; set; }

        /// <summary>
        /// Nullable, unlike ReceivedDate, so this date can be absent altogether rather than holding
        /// a placeholder value.
        /// </summary>
        [DataMember]
        public DateTime? LastScannedDate { get; set; }

        [DataMember]
        public int ProfileID { get; set; }

        [DataMember]
        public string ContentFolderOrFile { get; set; }

        [DataMember]
        public bool UIUnattendedYN { get; set; }

        [DataMember]
        public bool AutoImportYN { get; set; }

        [DataMember]
        public string ProjectID { get; set; }

    }

    [Serializable]
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class ImportPackageDocumentRow
    {
        /// <summary>
        /// Starts every new row with an empty ValueCustom list. Because that property's setter is
        /// private, callers add entries to this list rather than replace it.
        /// </summary>
        public ImportPackageDocumentRow()
        {
            ValueCustom = new List<PropertyValue>();
        }

        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public int ImportOrder { get; set; }

        [DataMember]
        public int PackageID { get; set; }

        [DataMember]
        public string ValueDocumentNumber { get; set; }

        [DataMember]
        public string ValueDocumentName { get; set; }

        [DataMember]
        public string ValueDocumentType { get; set; }

        [DataMember]
        public string ValueRevisionNumber { get; set; }

        [DataMember]
        public string ValueRevisionSort { get; set; }

        [DataMember]
        public string ValueHybridSort { get; set; }

        [DataMember]
        public string ValueSourceContentPath { get; set; }
        
        [DataMember]
        public string ValueRenditionContentPath { get; set; }

        [DataMember]
        public string ValueImportFolder { get; set; }

        [DataMember]
        public string ValueWorkflowState { get; set; }

        [DataMember]
        public string ValueChangedByPortal { get; set; }

        [DataMember]
        public string ValueIssueReason { get; set; }

        [DataMember]
        public string ValueGlobalID { get; set; }

        [DataMember]
        public string ValueProjectNumber { get; set; }

        [DataMember]
        public List<PropertyValue> ValueCustom { get; private set; }

        [DataMember]
        public string ValueFileType { get; set; }

        [DataMember]
        public string ValueRenditionFormat { get; set; }
        
        [DataMember]
        public bool ImportSourceContent { get; set; }

        [DataMember]
        public bool ImportRenditionContent { get; set; }

        [DataMember]
        public DocumentImportAction ActionDefault { get; set; }

        /// <summary>
        /// Null means no user choice was made, and GetActionToPerform then falls back to
        /// ActionDefault.
        /// </summary>
        [DataMember]
        public DocumentImportAction? ActionUser { get; set; }

        /// <summary>
        /// Stays null until an action has been recorded for the row. HasBeenImported treats null
        /// and Skip alike as not imported.
        /// </summary>
        [DataMember]
        public DocumentImportAction? ActionPerformed { get; set; }

        /// <summary>
        /// Returns the user's action when one is set, otherwise the default. For example,
        /// ActionDefault Skip with ActionUser null gives Skip, while any ActionUser value wins
        /// whatever the default is.
        /// </summary>
        public DocumentImportAction GetActionToPerform()
        {
            if (!ActionUser.HasValue)
            {
                return ActionDefault;
            }
            else
            {
                return ActionUser.Value;
            }
        }

        /// <summary>
        /// Builds a label from the document number plus, if present, the revision in parentheses.
        /// Number "D-100" with revision "B" gives "D-100 (B)", while a null or empty revision gives
        /// "D-100 " with a trailing space.
        /// </summary>
        public string GetDescription()
        {
            return String.Format("{0} {1}", ValueDocumentNumber, (String.IsNullOrEmpty(ValueRevisionNumber) ? "" : String.Format("({0})", ValueRevisionNumber)));
        }

        /// <summary>
        /// True only when an action was recorded and it is not Skip, so a row never processed and a
        /// row that was skipped both count as not imported.
        /// </summary>
        public bool HasBeenImported()
        {
            if (!this.ActionPerformed.HasValue) { return false; }
            if (this.ActionPerformed== DocumentImportAction.Skip) { return false; }
            return true;
        }

        [DataMember]
        public ImportSkipped ImportSkippedReason { get; set; }

        [DataMember]
        public string ActionFeedback { get; set; }

        [DataMember]
        public string MatchedFolder { get; set; }

        [DataMember]
        public string MatchedDocID { get; set; }

        [DataMember]
        public string MatchedDocPath { get; set; }

    }


    /// <summary>
    /// Marked only as a data contract, without [Serializable]. Each instance holds one reference
    /// between a source and a target document number and revision, with a name and a type.
    /// </summary>
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class ImportPackageReferenceRow
    {
        [DataMember]
        public int ID { get; set; }

        [DataMember]
        public int PackageID { get; set; }

        [DataMember]
        public string SourceDocumentNumber { get; set; }

        [DataMember]
        public string TargetDocumentNumber { get; set; }

        [DataMember]
        public string SourceRevisionNumber { get; set; }

        [DataMember]
        public string TargetRevisionNumber { get; set; }

        [DataMember]
        public string ReferenceName { get; set; }

        [DataMember]
        public string ReferenceType { get; set; }

        public ImportPackageReferenceRow()
        {
        }
    }

    /// <summary>
    /// Identifies the package to import by PackageID, on top of the shared task input fields.
    /// </summary>
    [Serializable]
    public class ImportPackageTaskInput : TaskInputBase
    {
        public int PackageID { get; set; }
    }

    /// <summary>
    /// Returns the input it was given alongside the alert ID and success flag, so the result
    /// carries the request it answers.
    /// </summary>
    [Serializable]
    public class ImportPackageTaskOutput
    {
        public ImportPackageTaskInput Input { get; set; }
        public int AlertID { get; set; }
        public bool Succeeded { get; set; }
    }

}
