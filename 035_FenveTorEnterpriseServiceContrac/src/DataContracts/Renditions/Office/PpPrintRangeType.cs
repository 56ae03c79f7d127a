/*
 * Range choices for Office presentation printing, numbered 1 to 5 but declared out of order. 0 is
 * no member, so an unset field has no name to serialize under.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PpPrintRangeType
    {
        #region Public Properties

        [EnumMember]
        ppPrintAll = 1,
        [EnumMember]
        ppPrintCurrent = 3,
        [EnumMember]
        ppPrintNamedSlideShow = 5,
        [EnumMember]
        ppPrintSelection = 2,
        [EnumMember]
        ppPrintSlideRange = 4

        #endregion

    }
}
