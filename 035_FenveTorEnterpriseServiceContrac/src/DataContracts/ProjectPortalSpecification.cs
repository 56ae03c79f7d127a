/*
 * Describes a Project Portal workspace connection: a site address, credentials, and a workspace ID
 * and title. The password is held encrypted in Password and is read or written in clear through
 * UnsafePassword via CryptoUtil. Encode and Decode carry six fields in a fixed order for
 * DmsSpecification's text format.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public class ProjectPortalSpecification : DmsSpecification
    {
        public ProjectPortalSpecification()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets the site address.
        /// </summary>
        [DataMember]
        public string SiteAddress { get; set; }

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
            // Only a CryptographicException becomes an empty string. Other exceptions from
            // CryptoUtil.Decrypt reach the caller.
            get
            {
                try
                {
                    return CryptoUtil.Decrypt(Password);
                }
                catch (CryptographicException)
                {
                    return string.Empty;
                }
            }
            // Every assignment, including the one made by Decode, stores the encrypted form.
            set
            {
                Password = CryptoUtil.Encrypt(value);
            }
        }

        /// <summary>
        /// Gets or sets the Project Portal workspace's ID.
        /// </summary>
        [DataMember]
        public string WorkspaceId { get; set; }


        /// <summary>
        /// Gets or sets the Project Portal workspace's title.
        /// </summary>
        [DataMember]
        public string WorkspaceTitle { get; set; }

        /// <summary>
        /// Deserialization bypasses the constructor, so the category must also be set here, before
        /// members are read.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            Category = DmsCategory.ProjectPortal;
        }

        /// <summary>
        /// Shows the workspace title, or empty text when it is null. Equality still goes by the
        /// base Name, not by this text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}", WorkspaceTitle);
        }

        /// <summary>
        /// The order is fixed: [0] site address, [1] name, [2] user name, [3] decrypted password,
        /// [4] workspace ID, [5] workspace title. Decode reads the same indexes, so the two must
        /// change together.
        /// </summary>
        internal static List<string> Encode(ProjectPortalSpecification specification)
        {
            var ret = new List<string>();
            if (specification != null)
            {
                ret.AddRange(new[]
                        {
                                specification.SiteAddress,
                                specification.Name,
                                specification.UserName,
                                specification.UnsafePassword,
                                specification.WorkspaceId,
                                specification.WorkspaceTitle
                        });
            }
            return ret;
        }

        internal static DmsSpecification Decode(string[] detParts)
        {
            var ret = new ProjectPortalSpecification();
            // Fewer than six parts leave a spec that holds only its category.
            if (detParts != null && detParts.Length >= 6)
            {
                /// [0] Site Address URL
                ret.SiteAddress = detParts[0];
                /// [1] Name
                ret.Name = detParts[1];
                /// [2] Username
                ret.UserName = detParts[2];
                /// [3] Password
                ret.UnsafePassword = detParts[3];
                /// [4] WorkspaceId
                ret.WorkspaceId = detParts[4];
                /// [5] WorkspaceTitle
                ret.WorkspaceTitle = detParts[5];
            }
            return ret;
        }
    }
}
