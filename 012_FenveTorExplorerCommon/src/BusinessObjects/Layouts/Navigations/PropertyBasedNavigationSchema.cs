using System;
using System.Collections.Generic;
using FenveTor.Explorer.Common.Localizations;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// Nesne içeriðinden alýnan attribute deðerlerinin gruplanmasý ile elde edilen property tabanlý navigasyon ekranlarýnýn temsil edildiði sýnýf.
    /// </summary>
    [Serializable]
    public class PropertyBasedNavigationSchema : PropertyNavigationSchemaBase
    {
        /// <summary>
        /// The localized default replaces the base's "Untitled".
        /// </summary>
        public PropertyBasedNavigationSchema()
            : base()
        {
            this.Description=LayoutStringResources.LAYOUT_DEFAULT_DOC_PBN;
        }

        /// <summary>
        /// Deðerlerin gösterilecekleri panellerin boyutu. Bir panelde como ile ayrý birkaç deðer üç sutun geniþliðinde gösteriliyor. 
        /// 1..n arasýnda deðer almaktadýr. Sýnýrlandýrýlmamýþtýr.
        /// </summary>
        public int ValueDisplayUnit { get; set; }

        /// <summary>
        /// Bir ekranda kaç değer gösterileceğini belirtir. 
        /// </summary>
        public int MaximumPropertyDisplayUnit { get; set; }

        /// <summary>
        /// Layoutun çoklu seçim (multi-select) layotu mu, yoksa tek deðer seçim (single-select) layotu mu olduðunu belirtir. Multiselect layout, sistemde bu özelliğe yıldız seçeneği ile karşılık gelmektedir.
        /// </summary>
        public bool IsMultiSelectSchema { get; set; }

        /// <summary>
        /// Joker browsing item ile birlikte kullanýlan wildcard characterlarý içeren property listesi.
        /// </summary>
        public List<string> WildcardProperties { get; set; }
    }
}
