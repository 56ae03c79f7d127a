/*
 * Maps a portal field name to a page panel name; both strings start null.
 */
using System;
using System.Runtime.Serialization;  
   
namespace FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal
{
    [Serializable, DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class PagePanelMapping
    {
        [DataMember]
        public string PortalFieldName { get; set; }

        [DataMember]
        public string PagePanelName { get; set; }
    }
}
