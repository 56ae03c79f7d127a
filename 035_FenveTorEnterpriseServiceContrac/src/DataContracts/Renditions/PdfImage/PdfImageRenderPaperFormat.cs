/*
 * Paper sizes a PdfImage rendition can target, numbered 0 to 38 with no gaps in declared order, so
 * ISO_A0 at 0 is what an unset field holds. Members serialize by name, so renaming one breaks
 * clients, while appending a new size at 39 keeps every existing value.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PdfImageRenderPaperFormat
    {
        #region Properties

        [EnumMember]
        ISO_A0 = 0,
        [EnumMember]
        ISO_A1 = 1,
        [EnumMember]
        ISO_A2 = 2,
        [EnumMember]
        ISO_A3 = 3,
        [EnumMember]
        ISO_A4 = 4,
        [EnumMember]
        ISO_A5 = 5,
        /// <summary>
        /// The ISO_RA group runs 6 to 11 in the same order as ISO_A0 to ISO_A5, so each is its
        /// ISO_A counterpart plus 6.
        /// </summary>
        [EnumMember]
        ISO_RA0 = 6,
        [EnumMember]
        ISO_RA1 = 7,
        [EnumMember]
        ISO_RA2 = 8,
        [EnumMember]
        ISO_RA3 = 9,
        [EnumMember]
        ISO_RA4 = 10,
        [EnumMember]
        ISO_RA5 = 11,
        /// <summary>
        /// The ISO_B group follows at 12 to 17, again in the same order, so each is its ISO_A
        /// counterpart plus 12.
        /// </summary>
        [EnumMember]
        ISO_B0 = 12,
        [EnumMember]
        ISO_B1 = 13,
        [EnumMember]
        ISO_B2 = 14,
        [EnumMember]
        ISO_B3 = 15,
        [EnumMember]
        ISO_B4 = 16,
        [EnumMember]
        ISO_B5 = 17,
        /// <summary>
        /// From here on the members are named sizes, numbered onward from 18.
        /// </summary>
        [EnumMember]
        Quarto = 18,
        [EnumMember]
        Foolscap = 19,
        [EnumMember]
        Executive = 20,
        [EnumMember]
        GovernmentLetter = 21,
        [EnumMember]
        Letter = 22,
        [EnumMember]
        Legal = 23,
        [EnumMember]
        Ledger = 24,
        [EnumMember]
        Tabloid = 25,
        [EnumMember]
        Post = 26,
        [EnumMember]
        Crown = 27,
        [EnumMember]
        LargePost = 28,
        [EnumMember]
        Demy = 29,
        [EnumMember]
        Medium = 30,
        [EnumMember]
        Royal = 31,
        [EnumMember]
        Elephant = 32,
        [EnumMember]
        DoubleDemy = 33,
        [EnumMember]
        QuadDemy = 34,
        [EnumMember]
        STMT = 35,
        [EnumMember]
        Folio = 36,
        [EnumMember]
        Statement = 37,
        [EnumMember]
        Size10x14 = 38

        #endregion

    }
}
