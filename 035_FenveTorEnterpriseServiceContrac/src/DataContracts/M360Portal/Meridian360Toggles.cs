/*
 * Lists release toggle names and feature toggle names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;  
   
namespace FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal
{ 
    [Serializable, DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class Meridian360Toggles
    {
        /// <summary>
        /// Starts both lists empty so a new instance has no null lists; DataContractSerializer does
        /// not run constructors, so a deserialised instance whose data lacks a list leaves that
        /// list null.
        /// </summary>
        public Meridian360Toggles()
        {
            ReleaseToggles = new List<string>();
            FeatureToggles = new List<string>();
        }

        [DataMember]
        public List<string> ReleaseToggles { get; set;}

        [DataMember]
        public List<string> FeatureToggles { get; set;}
    }
}
