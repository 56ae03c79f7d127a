/*
 * Reports a license description, quantity and product code together with a list of user names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Licensing
{
    /// <summary>
    /// Enterprise license usage information
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class LicenseUsage
    {
        /// <summary>
        /// Starts with an empty list; deserialization skips this constructor, so an absent member
        /// leaves UserNames null.
        /// </summary>
        public LicenseUsage()
        {
            this.UserNames = new List<string>();
        }


        [DataMember]
        public string LicenseDescription { get; set; }

        [DataMember]
        public int LicenseQuantity { get; set; }

        [DataMember]
        public List<string> UserNames { get; set; }

        [DataMember]
        public string ProductCode { get; set; }
    }
    
}
