/*
 * Holds the string ids and display names of the four reference types the accessor reports, and
 * hands the ids out as a list.
 */
using System.Collections.Generic;

namespace FenveTor.Accessors.TeighaDwgNative
{
    internal class DwgReferenceType
    {
        public static string id_External = "AutoCAD External Reference";
        public static string id_Overlay = "AutoCAD Overlaid Reference";
        public static string id_Underlay = "AutoCAD Underlay Reference";
        public static string id_RasterImage = "AutoCAD Raster Image Reference";

        public static string name_External = "AutoCAD External Reference";
        public static string name_Overlay = "AutoCAD Overlaid Reference";
        public static string name_Underlay = "AutoCAD Underlay Reference";
        public static string name_RasterImage = "AutoCAD Raster Image Reference";

        /// <summary>
        /// A new list is built on each read, so a caller changing it leaves these fields alone; the
        /// fields themselves are public and writable, and the list reflects their values at the
        /// time of the read.
        /// </summary>
        public static List<string> ListID
        {
            get
            {
                return new List<string>() { id_External, id_Overlay, id_Underlay, id_RasterImage };
            }
        }
    }
}
