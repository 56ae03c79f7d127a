/*
 * Wraps the data package settings of a file-system adaptor and creates a default instance of them
 * both on construction and before deserialization. A serialized value replaces that instance, and
 * if the data omits the member, the default remains.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.FileSystem
{
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class FileSystemAdaptorSettings
    {
        public FileSystemAdaptorSettings()
        {
            OnDeserializing();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            this.OnDeserializing();
        }

        [DataMember]
        public DataPackageSetttings DataPackageSetttings { get; set; }

        void OnDeserializing()
        {
            this.DataPackageSetttings = new DataPackageSetttings();
        }
    }
}
