/*
 * Holds the data package options of a file-system publishing adaptor. Defaults for the package
 * flag, package type, destination and credentials come from one method, which both the constructor
 * and the deserialization hook call.
 */
using System.Runtime.Serialization;
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.FileSystem
{
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public sealed class DataPackageSetttings
    {
        public DataPackageSetttings()
        {
            OnDeserializing();
        }

        [DataMember]
        public bool IsDataPackage { get; set; }

        [DataMember]
        public DataPackageTypes DataPackageType { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string DestinationUriString { get; set; }

        /// <summary>
        /// Builds a new Uri from DestinationUriString on every read, so a null, invalid or relative
        /// string throws here rather than when it is set. The default \\machine form parses as a
        /// file URI.
        /// </summary>
        public System.Uri DestinationUri
        {
            get
            {
                return new System.Uri(this.DestinationUriString);
            }
        }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool RecipientFolder { get; set; }

        [DataMember]
        public bool LockPackageDocuments { get; set; }

        /// <summary>
        /// DataContractSerializer does not run the constructor, so this hook applies the same
        /// defaults before members are read. Values present in the data then replace them, and
        /// missing ones keep the defaults.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            this.OnDeserializing();
        }

        void OnDeserializing()
        {
            this.IsDataPackage = false;
            this.DataPackageType = DataPackageTypes.Default;
            // Default destination starts with two backslashes followed by the name returned for the
            // local machine.
            this.DestinationUriString = string.Format("\\\\{0}", MachineName.GetLocalMachineName(true));
            this.UserName = "";
            this.Password = "";
        }
    }
}
