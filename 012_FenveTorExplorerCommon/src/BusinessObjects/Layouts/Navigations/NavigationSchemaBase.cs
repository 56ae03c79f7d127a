using System;
using System.Xml.Serialization;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// Navigation ekranlarýnýn base schema öðesi. 
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(AdvancedSearchSchema))]
    [XmlInclude(typeof(PathNavigationSchema))]
    [XmlInclude(typeof(PropertyBasedNavigationSchema))]
    [XmlInclude(typeof(PropertyBrowserSchema))]
    [XmlInclude(typeof(PropertyFilterSchema))]
    [XmlInclude(typeof(PropertyNavigationSchemaBase))]
    [XmlInclude(typeof(ValueInputSchemaBase))]
    public abstract class NavigationSchemaBase : BusinessEntity
    {
        /// <summary>
        /// "Untitled" is only a fallback; each derived constructor runs after this one and
        /// overwrites it.
        /// </summary>
        protected NavigationSchemaBase()
        {
            this.Description = "Untitled";
        }
        /// <summary>
        /// Navigation ekranýnýn adý.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Navigation ekranýnýn üzerinde görüntülenecek sekme bilgisi.
        /// </summary>
        public string Description { get; set; }
    }

    /// <summary>
    /// Path navigation icin model
    /// </summary>
    [Serializable]
    public class PathNavigationSchema : NavigationSchemaBase
    {
        /// <summary>
        /// "Folder" replaces the "Untitled" set by the base constructor.
        /// </summary>
        public PathNavigationSchema()
            : base()
        {
            this.Description = "Folder";
        }

    }
}
