/*
 * Which items an Inventor rendition covers, serialized by member name. CurrentItem is 0, so a
 * request that leaves this unset selects CurrentItem.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum ItemRange
    {
        #region Properties

        [EnumMember]
        CurrentItem = 0,
        [EnumMember]
        AllItems = 1,
        [EnumMember]
        ItemsInRange = 2

        #endregion

    }
}
