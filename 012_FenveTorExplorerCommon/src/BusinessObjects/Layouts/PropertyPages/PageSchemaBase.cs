/*
 * Abstract base for each tab page of a content screen, holding its header, name, the properties
 * shown in a grid and the views that hide the tab. The XmlInclude list lets XmlSerializer read and
 * write each listed subclass through a PageSchemaBase reference, as RepositoryLayoutConfiguration
 * keeps them in List<PageSchemaBase>. A subclass missing from that list makes XmlSerializer throw.
 * Both collections are get-only and created with the object, so callers fill them in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages
{
    [Serializable]
    [XmlInclude(typeof(RemoteViewerPageSchema))]
    [XmlInclude(typeof(ExternalPageSchema))]
    [XmlInclude(typeof(PropertyDisplaySchema))]
    [XmlInclude(typeof(PropertyPageSchema))]
    [XmlInclude(typeof(ReferencePageSchema))]
    [XmlInclude(typeof(TagDocRelationPageSchema))]
    [XmlInclude(typeof(RevisionsPageSchema))]
    [XmlInclude(typeof(SubProjectsPageSchema))]
    [XmlInclude(typeof(AreaItemsPageSchema))]
    [XmlInclude(typeof(DocumentContentPageSchema))]
    [XmlInclude(typeof(SystemPageSchema))]
    [XmlInclude(typeof(RelatedPackagesPageSchema))]
    [XmlInclude(typeof(AutoPageSchema))]
    public abstract class PageSchemaBase : BusinessEntity
    {
        /// <summary>
        /// Sekme adý.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// Tünel adý.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Propertyler Grid üzerinde gösterilecekse alana çýkan liste.
        /// </summary>
        public Collection<PropertyDisplaySchema> Properties
        {
            get
            {
                // Returns the stored collection itself, so items callers add change this schema
                // directly.
                return _properties;
            }
        }

        /// <summary>
        /// Bu sekmenin hangi view'lar üzerinde gösterilmeyeceðini tutar.
        /// </summary>
        public List<string> HiddenForViews
        {
            get
            {
                // Hands out the stored list itself; callers add view names to it.
                return _disabledForViews;
            }
        }
        private List<string> _disabledForViews = new List<string>();

        private Collection<PropertyDisplaySchema> _properties = new Collection<PropertyDisplaySchema>();
    }
}
