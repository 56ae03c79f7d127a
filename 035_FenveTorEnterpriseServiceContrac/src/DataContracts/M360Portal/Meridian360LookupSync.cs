/*
 * Records the timestamp of the last lookup synchronisation, kept as a string rather than a date
 * type.
 */
using System;
using System.Runtime.Serialization;  
   
namespace FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal
{ 
    [Serializable, DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class Meridian360LookupSync
    {
        [DataMember]
        public string LastSynchronizationTimeStamp { get;set; }
    }
}
