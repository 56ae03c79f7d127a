using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    /// <summary>
    /// Defines how post-rendering should print colors
    /// </summary>
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class PageColor
    {
        /// <summary>
        /// Gets or sets the name of the color
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Selects between color, grayscale or monochrome
        /// color printing
        /// </summary>
        [DataMember]
        public ColorDepthKind ColorDepth { get; set; }

        /// <summary>
        /// Returns a string(eg. for UI)
        /// </summary>
        public override string ToString()
        {
            // When Name is null or empty, only the depth is shown, for example "Grayscale".
            // Otherwise the result looks like "Draft (Grayscale)".
            return string.IsNullOrEmpty(Name) ?
                string.Format("{0}", ColorDepth) :
                string.Format("{0} ({1})", Name, ColorDepth);
        }
    }
}
