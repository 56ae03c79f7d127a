/*
 * Describes one archive operation: the archive path, a file name, a destination directory, the
 * overwrite mode and an archive password, each exchanged as a data member.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Compression
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class OperationArcConfiguration
    {
        [DataMember]
        public string ArchiveFilePath { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string DestinationDirectory { get; set; }
        [DataMember]
        public Overwrite Overwrite { get; set; }
        [DataMember]
        public string ArchivePassword { get; set; }
    }
}
