/*
 * Layout choices for Office presentation printing. Members are declared out of numeric order and
 * span 1 to 10, so code must compare by member and never by position; for example,
 * ppPrintOutputSixSlideHandouts is 4 though it is declared seventh.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PpPrintOutputType
    {
        #region Public Properties

        [EnumMember]
        ppPrintOutputBuildSlides = 7,
        [EnumMember]
        ppPrintOutputFourSlideHandouts = 8,
        [EnumMember]
        ppPrintOutputNineSlideHandouts = 9,
        [EnumMember]
        ppPrintOutputNotesPages = 5,
        [EnumMember]
        ppPrintOutputOneSlideHandouts = 10,
        [EnumMember]
        ppPrintOutputOutline = 6,
        [EnumMember]
        ppPrintOutputSixSlideHandouts = 4,
        [EnumMember]
        ppPrintOutputSlides = 1,
        [EnumMember]
        ppPrintOutputThreeSlideHandouts = 3,
        [EnumMember]
        ppPrintOutputTwoSlideHandouts = 2

        #endregion

    }
}
