/*
 * Desktop variant for the desktop deployment engine, matching AutoVueKind member for member.
 * Undefined at 0 is what an unset field holds.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVueDesktopDeployment
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum AutoVueDDKind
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
