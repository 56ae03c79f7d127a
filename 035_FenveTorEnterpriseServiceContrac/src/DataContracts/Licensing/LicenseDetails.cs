/*
 * Carries the state of one license claim between service and client: product and claimed codes,
 * user and domain, validity, messages, and integer status, enforcement, registration and trial
 * values.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Licensing
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class LicenseDetails
    {
        /// <summary>
        /// Gives every string an empty value and every flag false; Status is not set here and keeps
        /// its default of zero. DataContractSerializer does not call this constructor, so members
        /// missing from a message stay null or zero.
        /// </summary>
        public LicenseDetails()
        {
            this.Claimed = false;
            this.ProductCode = string.Empty;
            this.ClaimedProductCode = string.Empty;
            this.UserName = string.Empty;
            this.DomainName = string.Empty;
            this.IsValid = false;
            this.Description = string.Empty;
            this.Message = string.Empty;
            this.EnforcementLevel = 0;
            this.RegisterPeriod = 0;
            this.TrialPeriod = 0;
        }

        [DataMember]
        public bool Claimed { get; set; }

        [DataMember]
        public string ProductCode { get; set; }

        [DataMember]
        public string ClaimedProductCode { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string DomainName { get; set; }

        [DataMember]
        public bool IsValid { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public int EnforcementLevel { get; set; }
        [DataMember]
        public int RegisterPeriod { get; set; }
        [DataMember]
        public int TrialPeriod { get; set; }

    }
}
