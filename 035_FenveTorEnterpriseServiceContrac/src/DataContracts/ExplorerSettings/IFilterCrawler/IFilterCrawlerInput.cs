using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.ExplorerSettings.IFilterCrawler
{
    /// <summary>
    /// Input of the task that lists the IFilter components installed on the server.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class IFilterCrawlerInput : TaskInputBase
    {
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class IFilterCrawlerOutput
    {
        /// <summary>The file that holds the crawled list.</summary>
        [DataMember]
        public string FileName { get; set; }
    }

    /// <summary>
    /// One installed IFilter component.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class FullTextFilterDto
    {
        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public string DllName { get; set; }

        [DataMember]
        public string Extension { get; set; }

        [DataMember]
        public bool Found { get; set; }

        [DataMember]
        public string IFilterClassID { get; set; }

        [DataMember]
        public bool Is32bit { get; set; }
    }

    /// <summary>
    /// The crawled IFilter list; NeverDiscovered is true when no crawl has run yet.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class FullTextFilteReportDto
    {
        [DataMember]
        public List<FullTextFilterDto> Filters { get; set; }

        [DataMember]
        public bool NeverDiscovered { get; set; }
    }
}
