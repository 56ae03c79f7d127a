/*
 * Lists the two actions on a scan property: reading and writing.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Scanning
{
    public enum ScanPropertyActions
    {
        [EnumMember]
        Read,

        [EnumMember]
        Write
    }
}
