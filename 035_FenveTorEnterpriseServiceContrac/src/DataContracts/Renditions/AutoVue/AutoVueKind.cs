/*
 * Picks which AutoVue desktop variant handles a rendition. Undefined is 0, so a field left unset
 * reads as Undefined rather than as 2D or 3D.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVue
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum AutoVueKind
    {
        #region Properties

        [EnumMember]
        Undefined = 0,
        [EnumMember]
        AutoVueDesktop2D = 1,
        [EnumMember]
        AutoVueDesktop3D = 2

        #endregion

    }
}
