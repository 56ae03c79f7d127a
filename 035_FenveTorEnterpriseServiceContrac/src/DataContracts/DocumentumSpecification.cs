/*
 * Describes a Documentum repository connection and keeps its password only in encrypted form
 * through CryptoUtil, while UnsafePassword offers the plain text. The constructor and the
 * OnDeserializing hook both force Category to Documentum, because DataContractSerializer builds
 * objects without running constructors. After deserialization the server URL loses its trailing
 * slashes and Name is rebuilt from the cabinet and docbase. Encode and Decode flatten the same
 * fields to and from an ordered string list.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.Security.Cryptography;
    using System.Xml.Serialization;
    using FenveTor.EnterpriseService.Contracts;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class DocumentumSpecification : DmsSpecification
    {
        public DocumentumSpecification()
        {
            OnDeserializing();
        }

        [DataMember]
        public string ServerUrl { get; set; }

        [DataMember]
        public string Docbase { get; set; }

        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Holds the Base64 ciphertext from CryptoUtil.Encrypt, so this is the form that goes on
        /// the wire.
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        [XmlIgnore]
        public string UnsafePassword 
        {
            // Only a CryptographicException is turned into an empty string; a null or empty
            // Password also reads back as empty.
            get
            {
                try
                {
                    return CryptoUtil.Decrypt(this.Password);
                }
                catch (CryptographicException)
                {
                    return string.Empty;
                }       
            }

            set
            {
                // Setting null or empty stores an empty Password rather than null.
                this.Password = CryptoUtil.Encrypt(value);
            }
        }

        [DataMember]
        public string CabinetName { get; set; }
        
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (!string.IsNullOrEmpty(ServerUrl))
            {
                ServerUrl = ServerUrl.TrimEnd(new char[] { '/' });
            }

            // Overwrites any deserialized Name: cabinet "Cab1" and docbase "Repo" give
            // "Cab1@Repo".
            this.Name = this.ToString();
        }

        private void OnDeserializing()
        {
            Category = DmsCategory.Documentum;
        }

        public override string ToString()
        {
            return string.Format("{0}@{1}", this.CabinetName, this.Docbase);
        }

        /// <summary>
        /// The order Name, ServerUrl, Docbase, UserName, plain password, CabinetName must match the
        /// indexes Decode reads; a null specification gives an empty list.
        /// </summary>
        internal static List<string> Encode(DocumentumSpecification specification)
        {
            List<string> details = new List<string>();
            if (specification != null)
            {
                details.AddRange(
                    new string[] 
                    {  
                        specification.Name,
                        specification.ServerUrl,
                        specification.Docbase,
                        specification.UserName, 
                        specification.UnsafePassword,
                        specification.CabinetName,
                    });
            }

            return details;
        }

        internal static DmsSpecification Decode(string[] detParts)
        {
            DocumentumSpecification specification = new DocumentumSpecification();
            // With fewer than six parts, only Category is set. Extra parts are ignored, and Name
            // is taken as given rather than rebuilt.
            if (detParts != null && detParts.Length >= 6)
            {
                specification.Name = detParts[0];
                specification.ServerUrl = detParts[1];
                specification.Docbase = detParts[2];
                specification.UserName = detParts[3];
                // Goes through UnsafePassword so that the plain text produced by Encode is
                // encrypted again.
                specification.UnsafePassword = detParts[4];
                specification.CabinetName = detParts[5];
            }

            return specification;
        }
    }
}
