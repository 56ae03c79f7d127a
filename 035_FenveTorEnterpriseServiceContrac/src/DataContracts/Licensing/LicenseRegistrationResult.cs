using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Licensing
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class LicenseRegistrationResult
    {
        /// <summary>
        /// Both members are created up front so that a newly constructed result never has a null
        /// list or a null SiteInfo.
        /// </summary>
        public LicenseRegistrationResult()
        {
            this.LicenseCodes = new List<RegisteredLicense>();
            this.SiteInfo = new LicensingSiteInfo();
        }

        /// <summary>
        /// List of license codes stored in HASP sentinel key
        /// </summary>
        [DataMember]
        public List<RegisteredLicense> LicenseCodes { get; set; }

        /// <summary>
        /// The SiteID that was registered on this HASP
        /// </summary>
        [DataMember]
        public string SiteID { get; set; }

        /// <summary>
        /// The registered organization
        /// </summary>
        [DataMember]
        public string RegisteredOrganization { get; set; }

        /// <summary>
        /// Additional information about the site
        /// </summary>
        [DataMember]
        public LicensingSiteInfo SiteInfo { get; set; }

        /// <summary>
        /// Flag indication if a site ID is required
        /// </summary>
        [DataMember]
        public bool SiteIdRequired { get; set; }

        /// <summary>
        /// Flag indicating if the customer name registration is required
        /// </summary>
        [DataMember]
        public bool CustomerNameRequired { get; set; }
    }
}
