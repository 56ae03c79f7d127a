/*
 * A navigation schema with no settings of its own; its constructor only replaces the default tab
 * caption with a localized text.
 */
using System;
using FenveTor.Explorer.Common.Localizations;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// Propertigri bilgilerini alabilip, selectedPropertyList'e seçilen elemanlarý ekleyebiliyor.
    /// </summary>
    [Serializable]
    public class PropertyBrowserSchema : PropertyNavigationSchemaBase
    {
        public PropertyBrowserSchema()
            : base()
        {
            // Base constructors run first, so this text overwrites any caption they set.
            this.Description=LayoutStringResources.LAYOUT_DEFAULT_DOC_NAVVIEW;
        }

    }
}
