/*
 * Output file types for the desktop deployment engine. The names and numbers match
 * AutoVueConversionFormat, but this is a separate wire type.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVueDesktopDeployment
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum AutoVueDDConversionFormat
    {
        #region Properties

        [EnumMember]
        Bmp = 0,
        [EnumMember]
        Pdf = 1,
        [EnumMember]
        Tif = 2

        #endregion

    }
}
