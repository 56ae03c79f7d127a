using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Describes the range of pages that will be rendered when generating renditions out of document contents
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PageRange
    {
        /// <summary>
        /// Unknown is 0 so that an uninitialised range is not taken for All.
        /// </summary>
        [EnumMember]
        Unknown = 0, //Used for initialization scenarios

        /// <summary>
        /// Normal or default page range case. When generating renditions, not restriction
        /// for pages will occur and the system will consider every single page in the source
        /// document to be included in the rendition output. (First condition is true)
        /// </summary>
        [EnumMember]
        All = 1,
        /// <summary>
        /// To use when the number of paged to be included in the rendition has been
        /// statically predefined. For instance, to grab the first 10 pages on a document.
        /// </summary>
        [EnumMember]
        FromTo = 2,
        /// <summary>
        /// Will result in a rendition that contains a single page with the requested page number as
        /// input. Use second parameter to indicate a different page number. 
        /// </summary>
        [EnumMember]
        Current = 3
    }
}
