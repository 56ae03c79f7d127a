using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.Export
{
    /// <summary>
    /// What to export: the repository, the object category, the properties (columns), the filter
    /// and the scope of the export.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DataExportPreference
    {
        [DataMember]
        public string Repository { get; set; }

        // Used by 014: the name of the exported file.
        public string FileName { get; set; }

        [DataMember]
        public BusinessObjectCategory Category { get; set; }

        [DataMember]
        public List<string> PropertyNames { get; set; }

        /// <summary>The serialized filter expression; null or empty for none.</summary>
        [DataMember]
        public byte[] Filter { get; set; }

        /// <summary>The scope (area) the search is limited to.</summary>
        [DataMember]
        public string ScopeID { get; set; }

        [DataMember]
        public string FullTextSearchKey { get; set; }

        [DataMember]
        public int? CollectionID { get; set; }

        [DataMember]
        public ExportScope Scope { get; set; }

        /// <summary>The selected objects when the scope is the selection.</summary>
        [DataMember]
        public List<string> RevisionIDs { get; set; }

        [DataMember]
        public URLExport URLExport { get; set; }

        [DataMember]
        public string URLViewID { get; set; }
    }

    /// <summary>
    /// Input of the data export task.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DataExportTaskInput : TaskInputBase
    {
        [DataMember]
        public DataExportPreference ExportSpec { get; set; }

        /// <summary>Offset of the requester's time zone, applied to exported dates.</summary>
        [DataMember]
        public int TimeOffsetInMinutes { get; set; }

        /// <summary>Format of the links written for each exported object.</summary>
        [DataMember]
        public string PermalinkBaseFormat { get; set; }
    }

    /// <summary>
    /// Result of the data export task: the alert that carries the workbook.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DataExportTaskOutput
    {
        [DataMember]
        public DataExportTaskInput Input { get; set; }

        [DataMember]
        public int AlertID { get; set; }

        [DataMember]
        public bool Succeeded { get; set; }
    }
}
