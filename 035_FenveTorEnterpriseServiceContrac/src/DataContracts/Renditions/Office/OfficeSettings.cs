/*
 * Holds the export options for four document families in one flat object, with each group marked
 * by a property-name prefix: Word, Excel, PPoint and Visio. Each group has its own title-block
 * flag, a page or slide range, document-property and structure-tag switches, and an ISO19005_1
 * flag. One initializer sets every member and runs from both the constructor and the
 * [OnDeserializing] callback, so members missing from a payload keep their defaults.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    /// <summary>
    ///     Classe OfficeSettings
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    [RenderingModule(RenderingEngineKind.Office)]
    public class OfficeSettings : RenderingModuleSettings
    {
        public OfficeSettings()
        {
            OnDeserializing();
        }

        /// <summary>
        ///     Word
        /// </summary>
        [DataMember]
        public bool WordUpdateTitleblocks { get; set; }

        /// <remarks />
        [DataMember]
        public WdExportRange WordPageRange { get; set; }

        /// <remarks />
        [DataMember]
        public int WordPagesFrom { get; set; }

        /// <remarks />
        [DataMember]
        public int WordPagesTo { get; set; }

        /// <remarks />
        [DataMember]
        public WdExportItem WordPublishItem { get; set; }

        /// <remarks />
        [DataMember]
        public WdExportCreateBookmarks WordCreateBookmarks { get; set; }

        /// <remarks />
        [DataMember]
        public bool WordIncludeDocProperties { get; set; }

        /// <remarks />
        [DataMember]
        public bool WordDocStructureTags { get; set; }

        /// <remarks />
        [DataMember]
        public bool WordUseISO19005_1 { get; set; }

        /// <remarks />
        [DataMember]
        public bool WordBitmapMissingFonts { get; set; }

        /// <remarks />
        [DataMember]
        public bool WordDisableMacros { get; set; }

        /// <summary>
        ///     Excel
        /// </summary>
        [DataMember]
        public bool ExcelUpdateTitleblocks { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelAllPages { get; set; }

        /// <remarks />
        [DataMember]
        public int ExcelPagesFrom { get; set; }

        /// <remarks />
        [DataMember]
        public int ExcelPagesTo { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelSelection { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelEntireWorkbook { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelActiveSheets { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelTable { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelIgnorePrintAreas { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelIncludeDocProperties { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelDocStructureTags { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelUseISO19005_1 { get; set; }

        /// <remarks />
        [DataMember]
        public bool ExcelDisableMacros { get; set; }

        /// <summary>
        ///     PowerPoint
        /// </summary>
        [DataMember]
        public bool PPointUpdateTitleblocks { get; set; }

        /// <remarks />
        [DataMember]
        public PpPrintRangeType PPointRangeType { get; set; }

        /// <remarks />
        [DataMember]
        public int PPointSlidesFrom { get; set; }

        /// <remarks />
        [DataMember]
        public int PPointSlidesTo { get; set; }

        /// <remarks />
        [DataMember]
        public PpPrintOutputType PPointPrintOutputType { get; set; }

        /// <remarks />
        [DataMember]
        public PpPrintHandoutOrder PPointPrintHandoutOrder { get; set; }

        /// <remarks />
        [DataMember]
        public MsoTriState PPointFrameSlides { get; set; }

        /// <remarks />
        [DataMember]
        public MsoTriState PPointPrintHiddenSlides { get; set; }

        /// <remarks />
        [DataMember]
        public string PPointSlideShowName { get; set; }

        /// <remarks />
        [DataMember]
        public bool PPointIncludeCommentsAndInkMarkup { get; set; }

        /// <remarks />
        [DataMember]
        public bool PPointIncludeDocProperties { get; set; }

        /// <remarks />
        [DataMember]
        public bool PPointDocStructureTags { get; set; }

        /// <remarks />
        [DataMember]
        public bool PPointUseISO19005_1 { get; set; }

        /// <remarks />
        [DataMember]
        public bool PPointBitmapMissingFonts { get; set; }

        /// <remarks />
        [DataMember]
        public bool PPointDisableMacros { get; set; }

        /// <summary>
        ///     Visio
        /// </summary>
        [DataMember]
        public bool VisioUpdateTitleblocks { get; set; }

        /// <remarks />
        [DataMember]
        public VisPrintOutRange VisioRangeType { get; set; }

        /// <remarks />
        [DataMember]
        public int VisioPagesFrom { get; set; }

        /// <remarks />
        [DataMember]
        public int VisioPagesTo { get; set; }

        /// <remarks />
        [DataMember]
        public bool VisioColorAsBlack { get; set; }

        /// <remarks />
        [DataMember]
        public bool VisioIncludeBackground { get; set; }

        /// <remarks />
        [DataMember]
        public bool VisioIncludeDocProperties { get; set; }

        /// <remarks />
        [DataMember]
        public bool VisioDocStructureTags { get; set; }

        /// <remarks />
        [DataMember]
        public bool VisioUseISO19005_1 { get; set; }

        /// <remarks />
        [DataMember]
        public bool VisioDisableEvents { get; set; }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Runs before the payload's values are applied, so a payload written without some
            // member still yields that member's default.
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            // Every UpdateTitleblocks flag in the four groups starts false. The Word defaults
            // export the whole document content with no bookmarks, keep document properties and
            // structure tags, and bitmap missing fonts. WordPagesFrom and WordPagesTo start at
            // 1..1 next to a whole-document range.
            WordUpdateTitleblocks = false;
            WordPageRange = WdExportRange.wdExportAllDocument;
            WordPagesFrom = 1;
            WordPagesTo = 1;
            WordPublishItem = WdExportItem.wdExportDocumentContent;
            WordCreateBookmarks = WdExportCreateBookmarks.wdExportCreateNoBookmarks;
            WordIncludeDocProperties = true;
            WordDocStructureTags = true;
            WordUseISO19005_1 = false;
            WordBitmapMissingFonts = true;
            WordDisableMacros = false;
            // The Excel range is spread over flags instead of one enum. ExcelAllPages is true with
            // a 1..1 span, and of the three scope flags only ExcelActiveSheets starts true, while
            // ExcelSelection and ExcelEntireWorkbook start false. ExcelIgnorePrintAreas also
            // starts true.
            ExcelUpdateTitleblocks = false;
            ExcelAllPages = true;
            ExcelPagesFrom = 1;
            ExcelPagesTo = 1;
            ExcelSelection = false;
            ExcelEntireWorkbook = false;
            ExcelActiveSheets = true;
            ExcelTable = false;
            ExcelIgnorePrintAreas = true;
            ExcelIncludeDocProperties = true;
            ExcelDocStructureTags = true;
            ExcelUseISO19005_1 = false;
            ExcelDisableMacros = false;
            // The PPoint defaults print all slides as slides, in vertical-first handout order.
            // PPointFrameSlides and PPointPrintHiddenSlides use the tri-state type set to
            // msoFalse, not bool like the neighbouring switches.
            PPointUpdateTitleblocks = false;
            PPointRangeType = PpPrintRangeType.ppPrintAll;
            PPointSlidesFrom = 1;
            PPointSlidesTo = 1;
            PPointPrintOutputType = PpPrintOutputType.ppPrintOutputSlides;
            PPointPrintHandoutOrder = PpPrintHandoutOrder.ppPrintHandoutVerticalFirst;
            PPointFrameSlides = MsoTriState.msoFalse;
            PPointPrintHiddenSlides = MsoTriState.msoFalse;
            PPointIncludeCommentsAndInkMarkup = false;
            // The only string member in this class, which starts empty rather than null.
            PPointSlideShowName = "";
            PPointIncludeDocProperties = true;
            PPointDocStructureTags = true;
            PPointUseISO19005_1 = false;
            PPointBitmapMissingFonts = true;
            PPointDisableMacros = false;
            VisioUpdateTitleblocks = false;
            VisioRangeType = VisPrintOutRange.visPrintAll;
            VisioPagesFrom = 1;
            // The Visio defaults print all pages with the background, document properties and
            // structure tags. VisioPagesTo starts at -1, while the upper bound of every other
            // group starts at 1, so code reading Visio bounds cannot assume the same starting
            // values as the Word, Excel and PPoint spans.
            VisioPagesTo = -1;
            VisioColorAsBlack = false;
            VisioIncludeBackground = true;
            VisioIncludeDocProperties = true;
            VisioDocStructureTags = true;
            // The ISO19005_1 flag is false in all four groups, and each group's macro or event
            // switch (WordDisableMacros, ExcelDisableMacros, PPointDisableMacros,
            // VisioDisableEvents) starts false.
            VisioUseISO19005_1 = false;
            VisioDisableEvents = false;
        }
    }
}
