using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    [Serializable]
    [DataContract(Namespace = Constants.Namespace)]
    public sealed class FileSystemDbMetaData
    {
        public FileSystemDbMetaData()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Gets or sets the FolderPath string
        /// </summary>
        [DataMember]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the User Name string
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the User Password string
        /// </summary>
        [DataMember]
        public string UserPassword { get; set; }

        /// <summary>
        /// Gets or sets the Table string
        /// </summary>
        [DataMember]
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets the PathColumn string
        /// </summary>
        [DataMember]
        public string PathColumnName { get; set; }

        /// <summary>
        /// Gets or sets the un-encrypted password
        /// </summary>
        [XmlIgnore]
        public string UnsafeUserPassword
        {
            get
            {
                try
                {
                    return CryptoUtil.Decrypt(UserPassword);
                }
                catch (CryptographicException)
                {
                    return string.Empty;
                }
            }
            set
            {
                UserPassword = CryptoUtil.Encrypt(value);
            }
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// Defaults run in both the constructor and the deserializing callback. A 64-bit OS selects
        /// the ACE OLE DB provider, otherwise the Jet provider, for the same database file.
        /// </summary>
        void OnDeserializing()
        {
            string path = @"C:\databases\docinfo.mdb";
            if (Environment.Is64BitOperatingSystem)
            {
                ConnectionString = "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + path;
            }
            else {
                ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + path;
            }

            UserName = string.Empty;
            UserPassword = string.Empty;
            TableName = "Documents";
            PathColumnName = "FullPath";
        }
    }
}
