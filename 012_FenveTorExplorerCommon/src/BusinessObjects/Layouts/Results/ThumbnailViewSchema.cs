using System;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Results
{
    /// <summary>
    /// Medium and large thumbnail sizes. The grid's own ThumbnailWidth and ThumbnailHeight are
    /// separate values on GridViewSchema.
    /// </summary>
    [Serializable]
    public class ThumbnailViewSchema : ResultSchemaBase
    {
        ///<summary>
        /// thumbnaildeki medium resmin genisliði
        ///</summary>
        public int MediumThumbnailWidth { get; set; }

        ///<summary>
        ///Thumbnaildeki medium resmin yüksekliði
        ///</summary>
        public int MediumThumbnailHeight { get; set; }

        /// <summary>
        /// Thumbnaildeki large resmin genisliði
        /// </summary>
        public int LargeThumbnailWidth { get; set; }

        /// <summary>
        /// Thumbnaildeki large resmin yüksekliði
        /// </summary>
        public int LargeThumbnailHeight { get; set; }
    }
}
