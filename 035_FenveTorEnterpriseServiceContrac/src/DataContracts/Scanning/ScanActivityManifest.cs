using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    /// <summary>
    /// Provides information about file that needs to be scanned
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class ScanActivityManifest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanActivityManifest"/> class.
        /// </summary>
        public ScanActivityManifest()
        {
            // This starts empty only when constructed in code. The type has no deserialization
            // hook, so a payload without ScanFilesActivities deserializes to null.
            ScanFilesActivities = new List<ScanFileActivity>();
        }

        /// <summary>
        /// Gets a collection of scan file activity
        /// </summary>
        [DataMember]
        public IList<ScanFileActivity> ScanFilesActivities { get; set; }
    }
}
