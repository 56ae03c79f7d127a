/*
 * Records the last user synchronisation point as a long version number rather than a timestamp.
 */
using System;
using System.Runtime.Serialization;  
   
namespace FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal
{ 
    [Serializable, DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class Meridian360UserSync
    {
		[DataMember]
        public long LastSynchronizationVersion { get;set; }
    }
}
