/*
 * Paper sizes for Revit renditions, numbered 0 to 22 without gaps, with Default at 0. The numbers
 * differ from PdfImageRenderPaperFormat; for example, ISO_A4 is 6 here and 4 there, so map between
 * the two by name, never by value.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Revit
{
    using System.Runtime.Serialization;
    
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum RevitRenditionPaperFormat
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        ANSI_A = 1,
        [EnumMember]
        ANSI_B = 2,
        [EnumMember]
        ANSI_C = 3,
        [EnumMember]
        ANSI_D = 4,
        [EnumMember]
        ANSI_E = 5,
        /// <summary>
        /// The ISO_A members run from A4 up to A0, so the value rises as the sheet grows: ISO_A4 is
        /// 6 and ISO_A0 is 10.
        /// </summary>
        [EnumMember]
        ISO_A4 = 6,
        [EnumMember]
        ISO_A3 = 7,
        [EnumMember]
        ISO_A2 = 8,
        [EnumMember]
        ISO_A1 = 9,
        [EnumMember]
        ISO_A0 = 10,
        [EnumMember]
        ISO_B4 = 11,
        [EnumMember]
        ISO_B3 = 12,
        [EnumMember]
        ISO_B2 = 13,
        [EnumMember]
        ISO_B1 = 14,
        [EnumMember]
        ARCH_A = 15,
        [EnumMember]
        ARCH_B = 16,
        [EnumMember]
        ARCH_C = 17,
        [EnumMember]
        ARCH_D = 18,
        [EnumMember]
        ARCH_E = 19,
        [EnumMember]
        ARCH_E1 = 20,
        [EnumMember]
        ARCH_E2 = 21,
        [EnumMember]
        ARCH_E3 = 22
    }
}
