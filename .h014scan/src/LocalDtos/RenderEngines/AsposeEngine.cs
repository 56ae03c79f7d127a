using FenveTor.Hyperion.LocalDtos.RenderEngines.Environment;
using System.Linq;

namespace FenveTor.Hyperion.LocalDtos.RenderEngines
{
    /// <summary>
    /// The attribute covers the auto-property backing fields, so renaming a property changes the
    /// stored field name for binary serialization.
    /// </summary>
    [System.Serializable]
    public class AsposeEngine : RenderEngineBase
    {
        public bool DocUpdateTitleblocks { get; set; }
        public bool DocUseJobSettings { get; set; }
        public bool DocUseOriginal { get; set; }
        public string DocPaperSize { get; set; }
        public int DocOrientation { get; set; }
        public bool DocSkipTableUpdate { get; set; }
        public bool XlsUpdateTitleblocks { get; set; }
        public bool PPUpdateTitleblocks { get; set; }
        public bool PPUseJobSettings { get; set; }
        public bool PPUseOriginal { get; set; }
        public string PPPaperSize { get; set; }
        public int PPOrientation { get; set; }
        public bool VisioUpdateTitleblocks { get; set; }
        public bool XlsMultiPagePerSheet { get; set; }
        public bool XlsUseJobSettings { get; set; }
        public bool XlsUseOriginal { get; set; }
        public string XlsPaperSize { get; set; }
        public int XlsOrientation { get; set; }
        public bool ImgUseJobSettings { get; set; }
        public string ImgPaperSize { get; set; }
        public int ImgOrientation { get; set; }

        public AsposeEngine() : base()
        {
            // The base constructor runs before this body, so this assignment is the value the new
            // object keeps.
            EnumValue = 17;
        }

        /// <summary>
        /// Copies each setting by value with no range checks, so orientations and paper sizes pass
        /// through unchanged. Every property added here must also be added to ConvertToServer, or
        /// it is lost on the way back.
        /// </summary>
        internal static RenderEngineBase ConvertToClient(string name, EnterpriseService.Contracts.DataContracts.Renditions.Aspose.AsposeSettings serverObject, AsposeEnvironment environment)
        {
            // Extensions may be separated by ',' or ';' and empty entries are dropped, so
            // "doc,,xls;" gives [doc, xls]. Surrounding spaces are kept, so "doc, xls" gives "doc"
            // and " xls". A null InputFileExtensions throws here.
            return new AsposeEngine()
            {
                Name = name,
                InputExtensions = serverObject.InputFileExtensions.Split(",;".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries).ToList(),
                DocUpdateTitleblocks = serverObject.DocUpdateTitleblocks,
                DocOrientation = serverObject.DocOrientation,
                DocPaperSize = serverObject.DocPaperSize,
                DocUseJobSettings = serverObject.DocUseJobSettings,
                DocUseOriginal = serverObject.DocUseOriginal,
                DocSkipTableUpdate = serverObject.DocSkipTableUpdate,
                XlsUpdateTitleblocks = serverObject.XlsUpdateTitleblocks,
                PPUpdateTitleblocks = serverObject.PPUpdateTitleblocks,
                PPOrientation = serverObject.PPOrientation,
                PPPaperSize = serverObject.PPPaperSize,
                PPUseJobSettings = serverObject.PPUseJobSettings,
                PPUseOriginal = serverObject.PPUseOriginal,
                VisioUpdateTitleblocks = serverObject.VisioUpdateTitleblocks,
                XlsMultiPagePerSheet = serverObject.XlsMultiPagePerSheet,
                XlsOrientation = serverObject.XlsOrientation,
                XlsPaperSize = serverObject.XlsPaperSize,
                XlsUseJobSettings = serverObject.XlsUseJobSettings,
                XlsUseOriginal = serverObject.XlsUseOriginal,
                ImgUseJobSettings = serverObject.ImgUseJobSettings,
                ImgOrientation = serverObject.ImgOrientation,
                ImgPaperSize = serverObject.ImgPaperSize
            };
        }

        internal static EnterpriseService.Contracts.DataContracts.Renditions.Aspose.AsposeSettings ConvertToServer(AsposeEngine clientObject, AsposeEnvironment environment)
        {
            EnterpriseService.Contracts.DataContracts.Renditions.Aspose.AsposeSettings result = new EnterpriseService.Contracts.DataContracts.Renditions.Aspose.AsposeSettings();

            // Always joins with ';', so a list read as "doc,xls" is written back as "doc;xls". An
            // empty list gives an empty string, and a null InputExtensions throws.
            result.InputFileExtensions = string.Join(";", clientObject.InputExtensions.ToArray());
            result.DocUpdateTitleblocks = clientObject.DocUpdateTitleblocks;
            result.DocOrientation = clientObject.DocOrientation;
            result.DocPaperSize = clientObject.DocPaperSize;
            result.DocUseJobSettings = clientObject.DocUseJobSettings;
            result.DocUseOriginal = clientObject.DocUseOriginal;
            result.DocSkipTableUpdate = clientObject.DocSkipTableUpdate;
            result.XlsUpdateTitleblocks = clientObject.XlsUpdateTitleblocks;
            result.PPUpdateTitleblocks = clientObject.PPUpdateTitleblocks;
            result.PPOrientation = clientObject.PPOrientation;
            result.PPPaperSize = clientObject.PPPaperSize;
            result.PPUseJobSettings = clientObject.PPUseJobSettings;
            result.PPUseOriginal = clientObject.PPUseOriginal;
            result.VisioUpdateTitleblocks = clientObject.VisioUpdateTitleblocks;
            result.XlsMultiPagePerSheet = clientObject.XlsMultiPagePerSheet;
            result.XlsOrientation = clientObject.XlsOrientation;
            result.XlsPaperSize = clientObject.XlsPaperSize;
            result.XlsUseJobSettings = clientObject.XlsUseJobSettings;
            result.XlsUseOriginal = clientObject.XlsUseOriginal;
            result.ImgUseJobSettings = clientObject.ImgUseJobSettings;
            result.ImgPaperSize = clientObject.ImgPaperSize;
            result.ImgOrientation = clientObject.ImgOrientation;

            return result;
        }
      
    }
}
