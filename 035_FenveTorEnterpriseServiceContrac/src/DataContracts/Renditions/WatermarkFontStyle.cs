/*
 * Font style for watermark text, marked Flags so Bold and Italic can combine. Bold | Italic is 1 |
 * 2 = 3, the same value as BoldItalic.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Flags]
    public enum WatermarkFontStyle
    {
        #region Properties

        [EnumMember]
        Normal = 0,
        [EnumMember]
        Bold = 1,
        [EnumMember]
        Italic = 2,
        [EnumMember]
        BoldItalic = 3

        #endregion

    }
}
