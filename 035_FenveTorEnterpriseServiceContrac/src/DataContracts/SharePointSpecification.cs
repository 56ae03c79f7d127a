using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    /// <summary>
    /// Category, authentication kind and library title get defaults in the constructor and again
    /// before deserialization.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public class SharePointSpecification : DmsSpecification
    {
        public SharePointSpecification()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets the URL of the SharePoint Site.
        /// </summary>
        [DataMember]
        public string SiteUrl { get; set; }

        /// <summary>
        /// Gets or sets the URL of the SharePoint library that holds the documents
        /// </summary>
        [DataMember]
        public string LibraryTitle { get; set; }

        /// <summary>
        /// Gets or sets the username to be used in authenticating to the SharePoint site
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password to be used to authenticate to the SharePoint site
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the un-encrypted password
        /// </summary>
        [XmlIgnore]
        public string UnsafePassword
        {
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
            set
            {
                Password = CryptoUtil.Encrypt(value);
            }
        }


        /// <summary>
        /// Gets or sets the client ID that is assigned to an application externally
        /// </summary>
        [DataMember]
        public override string ClientID { get; set; }

        /// <summary>
        /// Gets or sets the password that is assigned to an application externally
        /// </summary>
        [DataMember]
        public override string ClientSecret { get; set; }

        /// <summary>
        /// Gets or sets the OAuth2.0 Authentication Token from SharePoint
        /// </summary>
        [DataMember]
        public override string AuthenticationOAuth2 { get; set; }



        /// <summary>
        /// Gets or sets the Authentication Kind for the
        /// SharePoint configuration. Windows Authentication is
        /// used by default
        /// </summary>
        [DataMember]
        public SharePointAuthenticationKind Authentication { get; set; }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// After deserialization a trailing '/' is trimmed and Name is rebuilt as
        /// "Library@SiteUrl", overwriting any Name that was received.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            if (!string.IsNullOrEmpty(SiteUrl)) SiteUrl = SiteUrl.TrimEnd('/');
            Name = ToString();
        }

        void OnDeserializing()
        {
            Category = DmsCategory.SharePoint;
            Authentication = SharePointAuthenticationKind.Windows;
            LibraryTitle = "Shared Documents";
        }

        public override string ToString()
        {
            /// So the ToString() function should return something like this:
            /// Shared Documents@http://SERVERNAME
            return string.Format("{0}@{1}", LibraryTitle, SiteUrl);
        }

        /// <summary>
        /// Eight fields with the password written decrypted; Decode rejects fewer than eight, so
        /// encodings with fewer fields decode to defaults only.
        /// </summary>
        internal static List<string> Encode(SharePointSpecification specification)
        {
            var ret = new List<string>();
            if (specification != null)
            {
                ret.AddRange(new[]
                        {
                            specification.Name,
                            specification.SiteUrl,
                            specification.LibraryTitle,
                            specification.UserName,
                            specification.UnsafePassword,
                            specification.ClientID,
                            specification.ClientSecret,
                            specification.AuthenticationOAuth2
                        });
            }
            return ret;
        }

        internal static DmsSpecification Decode(string[] detParts)
        {
            var ret = new SharePointSpecification();
            if (detParts != null && detParts.Length >= 8)
            {
                /// [0] Name
                ret.Name = detParts[0];
                ///[1] Site URL
                ret.SiteUrl = detParts[1];
                ///[2] Library Title
                ret.LibraryTitle = detParts[2];
                ///[3]Username
                ret.UserName = detParts[3];
                ///[4] Passwword
                ret.UnsafePassword = detParts[4];
                /// [5] Clien ID
                ret.ClientID = detParts[5];
                /// [6] Client Secret
                ret.ClientSecret = detParts[6];
                /// [7] Authentication OAuth2
                ret.AuthenticationOAuth2 = detParts[7];
            }
            return ret;
        }
    }
}
