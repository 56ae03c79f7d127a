/*
 * Output kinds for Inventor renditions, numbered from 1. 0, the default of an unset field, is no
 * member and has no name to serialize under.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum InventorConversionFormat
    {
        #region Properties

        [EnumMember]
        Dwf = 1,
        [EnumMember]
        Pdf = 2,
        [EnumMember]
        Tif = 3,
        [EnumMember]
        Print = 4

        #endregion

    }
}
