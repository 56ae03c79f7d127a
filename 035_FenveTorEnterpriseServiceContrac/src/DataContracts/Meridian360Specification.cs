/*
 * Describes a Meridian 360 tenancy connection. The tenancy sub-domain is stored in the base Name,
 * and the password is kept encrypted in Password, with UnsafePassword converting it through
 * CryptoUtil. Encode and Decode carry three fields for DmsSpecification's text format.
 * UrlFromTenantSubDomain builds the service URL from a sub-domain and a tenancy domain name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Configurations;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public class Meridian360Specification : DmsSpecification
    {
        public Meridian360Specification()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets the domain name of the Meridian 360 tenancy.
        /// </summary>
        [DataMember]
        public string TenancySubDomain { get { return Name; } set { Name = value; } }

        /// <summary>
        /// Gets or sets the user name
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password
        /// </summary>
        [DataMember]
        public string Password { get; set; }


        /// <summary>
        /// Gets or sets the un-encrypted password
        /// </summary>
        [XmlIgnore]
        public string UnsafePassword
        {
            // Any exception from decryption, not only a cryptographic one, yields an empty string.
            get
            {
                try
                {
                    return CryptoUtil.Decrypt(Password);
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
            set
            {
                Password = CryptoUtil.Encrypt(value);
            }
        }

        /// <summary>
        /// Deserialization does not run the constructor, so this hook sets the category before
        /// member values are read.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            Category = DmsCategory.Meridian360;

        }

        public override string ToString()
        {
            return this.TenancySubDomain;
        }

        /// <summary>
        /// The parts are [0] sub-domain, [1] user name and [2] the decrypted password. Decode feeds
        /// [2] back through UnsafePassword, which encrypts it again.
        /// </summary>
        internal static List<string> Encode(Meridian360Specification specification)
        {
            if (specification == null)
                return new List<string>();
            return new List<string>
                        {
                            specification.TenancySubDomain,
                            specification.UserName,
                            specification.UnsafePassword
                        };
        }

        internal static DmsSpecification Decode(string[] detParts)
        {
            var ret = new Meridian360Specification();
            // With fewer than three parts, only the category set by the constructor is kept.
            if (detParts != null && detParts.Length >= 3)
            {
                ///[0] Meridian360 Tenancy Sub-domain
                ret.TenancySubDomain = detParts[0];
                ///[1] Username
                ret.UserName = detParts[1];
                ///[2] Passwword
                ret.UnsafePassword = detParts[2];
            }
            return ret;
        }

        public static string UrlFromTenantSubDomain(string tenantSubDomain, string tenancyDomainName)
        {
            tenantSubDomain = string.IsNullOrEmpty(tenantSubDomain) ? string.Empty : tenantSubDomain.Trim();
            if (string.IsNullOrEmpty(tenantSubDomain) || tenantSubDomain.ToCharArray().Any(c => c == '.' || c == '/' || c == '\\'))
                throw new ArgumentException(string.Format("Invalid tenant sub-domain. {0}", tenantSubDomain));
            return string.Format("https://{0}.{1}/meridian", tenantSubDomain, tenancyDomainName);
        }
    }
}
