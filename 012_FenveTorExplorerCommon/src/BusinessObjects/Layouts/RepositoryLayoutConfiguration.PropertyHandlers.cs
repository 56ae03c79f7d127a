using System.Xml.Serialization;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts
{
    public partial class RepositoryLayoutConfiguration
    {
        /// <summary>
        /// The layout's property handlers; not part of the stored layout XML.
        /// </summary>
        [XmlIgnore]
        public PropertyHandlersProvider PropertyHandlersProvider { get; set; }
    }
}
