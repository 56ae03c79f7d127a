using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Enumeration indicating the orientation for a page being processed for rendition
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public enum PageOrientation
    {
        /// <summary>
        /// Soource document or data has no specific orientation, will consider vector paths location.
        /// </summary>
        [EnumMember]
        Unknown = 0,
        /// <summary>
        /// Source document or data is meant to be in 
        /// portrait orientation, so that is the one that will be considered in rendering
        /// </summary>
        [EnumMember]
        Portrait = 1,
        /// <summary>
        /// Source document or data is meant to be
        /// in landscape orientation, so that is the one that will be considered in rendering
        /// </summary>
        [EnumMember]
        Landscape = 2,
        // Names used by the rendition modules (020, 043) for "not set".
        NotSet = Unknown,
        None = Unknown
    }
}
