using System;
using System.Collections.ObjectModel;
using FenveTor.Explorer.Common.BusinessObjects.Layouts.PropertyPages;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Results
{
    /// <summary>
    /// Arama sonuçlarýndaki grid ekranýnýn görüntüsünü yöneten yapýlandýrma sýnýfý.
    /// </summary>
    [Serializable]
    public class GridViewSchema : ResultSchemaBase
    {
        /// <summary>
        /// Both collections are created here so a new grid can take columns and sort items at once.
        /// Because they have setters, deserialization may swap them for new instances.
        /// </summary>
        public GridViewSchema()
            : base()
        {
            SortItems = new Collection<SortItem>();
            Columns = new Collection<ResultColumnSchema>();
        }

        /// <summary>
        /// Gridde satýrlarýn üzerine gelince tooltip gösterilip gösterilmeyeceðini saðlar
        /// </summary>
        public bool ShowTooltip { get; set; }

        /// <summary>
        /// Sonuçlarýn sýralanmasýný saðlayan fieldlar koleksiyonu
        /// </summary>
        public System.Collections.ObjectModel.Collection<SortItem> SortItems { get; set; }

        /// <summary>
        /// Grid içindeki thumbnail ayarlarýna ulaþýlan attribute.
        /// </summary>
        public ThumbnailViewSchema ThumbnailViewSchema { get; set; }

        /// <summary>
        /// Thumbnail'deki resmin genisliði
        /// </summary>
        public int ThumbnailWidth { get; set; }

        /// <summary>
        /// Thumbnail'deki resmin yüksekliði
        /// </summary>
        public int ThumbnailHeight { get; set; }
    }

    /// <summary>
    /// A grid column: the property to show plus how it behaves in the grid, the tooltip and the
    /// preview.
    /// </summary>
    [Serializable]
    public class ResultColumnSchema : PropertyDisplaySchema
    {
        /// <summary>
        /// Sutun'un grid'de header sutunu olup olmadýðýný belirten property
        /// </summary>
        public bool IsHeaderProperty { get; set; }

        /// <summary>
        /// Hot propertyler seçildiðinde bunlarýn üzerindeki bilgiler ilgili view controller'ýn ayakta olduðu page'e fýrlatýlýyor.
        /// view controller'larda bu bilgileri parse edip aksiyonu uygun þekilde gerçekleþtiriyorlar.
        /// </summary>
        public bool IsHotProperty { get; set; }

        /// <summary>
        /// Kolonun üzerine gelindiðinde tooltip içindeki kutucukta gösterilip gösterilmeyeceðini belirleyen property
        /// </summary>
        public bool DisplayInTooltip { get; set; }

        /// <summary>
        /// Sütunun ön izlemede görüntülenip görüntülenmeyeceðini belirtir.
        /// </summary>
        public bool DisplayInPreview { get; set; }

        /// <summary>
        /// Sütunun grid'de gösterilip gösterilmeyeceðini belirleyen property
        /// </summary>
        public bool IsHiddenColumn { get; set; }

        /// <summary>
        /// SutunAdi'nin grid'de belirlenecek ismi
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Sütunun grid'de gösterileceði genislik deðeri
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Kolonun üzerinde arama sonuçlarýnýn sýralanmasýna izin verilip verilmediðini belirten property
        /// </summary>
        public bool AllowSorting { get; set; }
    }
}
