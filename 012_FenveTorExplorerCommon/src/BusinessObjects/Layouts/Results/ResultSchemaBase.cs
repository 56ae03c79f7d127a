/*
 * Base for result screens holding their columns; XmlInclude lets XmlSerializer handle the listed
 * subclasses through this type.
 */
using System;
using System.Xml.Serialization;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Results
{
    [Serializable]
    [XmlInclude(typeof(GridViewSchema))]
    [XmlInclude(typeof(ResultColumnSchema))]
    [XmlInclude(typeof(ThumbnailViewSchema))]
    public abstract class ResultSchemaBase : ConfigurationItem
    {
        /// <summary>
        /// Null unless set; the GridViewSchema constructor creates it.
        /// </summary>
        public System.Collections.ObjectModel.Collection<ResultColumnSchema> Columns
        {
            get;
            set;
        }
    }
}
