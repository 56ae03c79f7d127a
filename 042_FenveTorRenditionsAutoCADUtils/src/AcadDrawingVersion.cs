namespace FenveTor.Renditions.AutoCADUtils
{
    /// <summary>
    /// Summary of AcadDrawingVersion.
    /// </summary>
    public enum AcadDrawingVersion
    {
        /// <summary>
        /// Unknown means the header could not be read or recognised; Old covers every numeric
        /// version not listed below.
        /// </summary>
        AcadDrawingUnknown  = -1,
        AcadDrawingOld      = 0,
        AcadDrawing2013     = 1,
        AcadDrawing2018     = 2,
        // The name the DWG rendition module uses for the newest version it renders: the 2007
        // format (AC1021) falls in the old category.
        eACAD2007           = AcadDrawingOld,
    }
}
