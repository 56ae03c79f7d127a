using System;
using FenveTor.Explorer.Common.Localizations;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Navigations
{
    /// <summary>
    /// Navigation schemas olarak çalýþmaktadýr. Sadece geliþmiþ arama modunda gösterilmek üzere kullanýlýyorlar.
    /// </summary>
    [Serializable]
    public class AdvancedSearchSchema : PropertyNavigationSchemaBase
    {
        /// <summary>
        /// The localized default replaces the "Untitled" set by NavigationSchemaBase, because the
        /// base constructor runs first.
        /// </summary>
        public AdvancedSearchSchema()
            : base()
        {
            this.Description = LayoutStringResources.LAYOUT_DEFAULT_ADVANCEDSEARCH;
        }

        ///<summary>
        /// Arama kutucuðuna girilebilecek minimum uzunluk
        ///</summary>
        public int MinLikeSearchLength { get; set; }

        ///<summary>
        /// Deðer karþýlaþtýrma operatörlerinin, kullanýcýnýn takip ettiði kültüre göre default deðerlerinin gösterilmesi.
        ///</summary>
        public bool UseDefaultOperators { get; set; }

        ///<summary>
        /// Tag search kullanmak isteniyorsa true.
        ///</summary>
        public bool EnableTagSearch { get; set; }

        /// <summary>
        /// Waterfall modun aktifliði
        /// </summary>
        public bool UseWaterfallMode { get; set; }

        /// <summary>
        /// Tüm attributelerle arama
        /// </summary>
        public bool UseAllProperties { get; set; }

        /// <summary>
        /// Kullanýcýnýn aramalarý basit modda ilerletmesi.
        /// </summary>
        public bool UseSimpleSearch { get; set; }

        /// <summary>
        /// Ýcerilikler ekrani yüklendiginde otomatik bir attribute seçilip yüklensin mi
        /// </summary>
        public bool CascadeLoad { get; set; }
    }
}
