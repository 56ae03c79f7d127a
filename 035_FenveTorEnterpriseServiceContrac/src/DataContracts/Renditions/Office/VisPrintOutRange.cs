/*
 * Page range choices for Office drawing printing, numbered 0 to 4 in declared order. visPrintAll
 * is 0, so it is what an unset field selects.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum VisPrintOutRange
    {
        #region Properties

        [EnumMember]
        visPrintAll = 0,
        [EnumMember]
        visPrintFromTo = 1,
        [EnumMember]
        visPrintCurrentPage = 2,
        [EnumMember]
        visPrintSelection = 3,
        [EnumMember]
        visPrintCurrentView = 4

        #endregion

    }
}
