/*
 * Source of a watermark's content: text, text from a property, an image or a template. Text at 0
 * is what an unset field selects.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum WatermarkContentKind
    {
        #region Properties

        [EnumMember]
        Text = 0,
        [EnumMember]
        TextFromProperty = 1,
        [EnumMember]
        Image = 2,
        [EnumMember]
        Template = 3

        #endregion

    }
}
