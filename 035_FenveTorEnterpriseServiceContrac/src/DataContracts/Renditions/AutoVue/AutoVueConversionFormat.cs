/*
 * Lists the output file types for AutoVue renditions. Each member goes on the wire under its own
 * name because EnumMember sets no Value, so renaming a member breaks clients.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVue
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum AutoVueConversionFormat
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
