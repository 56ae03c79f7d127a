/*
 * Handout page order for Office presentation printing. The values are 1 and 2, so an unset field's
 * 0 is no member and cannot serialize by name.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PpPrintHandoutOrder
    {
        #region Public Properties

        [EnumMember]
        ppPrintHandoutHorizontalFirst = 2,
        [EnumMember]
        ppPrintHandoutVerticalFirst = 1

        #endregion

    }
}
