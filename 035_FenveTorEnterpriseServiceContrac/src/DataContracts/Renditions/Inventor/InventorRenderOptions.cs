/*
 * Holds the full option set for one Inventor conversion, grouped by property name into
 * bill-of-materials, DWF and PDF sheet spans, positions, presentations and views, publishing,
 * sheet-metal and weldment, printing, and image output. Many switches are int rather than bool, so
 * a flag travels as a number. One private initializer sets the defaults; it runs from the
 * constructor and from the [OnDeserializing] callback, so members missing from a payload keep
 * these values. Every member the initializer skips is an int and stays 0, while every string,
 * double, enum, range and the Size get an explicit starting value.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    /// <summary>
    ///     Classe InventorRenderOptions
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    public sealed class InventorRenderOptions
    {
        public InventorRenderOptions()
        {
            OnDeserializing();
        }

        /// <summary>
        ///     ColorAsBlack
        /// </summary>
        [DataMember]
        public int ColorAsBlack { get; set; }

        /// <remarks />
        [DataMember]
        public int Animations { get; set; }

        /// <remarks />
        [DataMember]
        public int BOMPartsOnly { get; set; }

        /// <remarks />
        [DataMember]
        public int BOMStructured { get; set; }

        /// <remarks />
        [DataMember]
        public int BeginDWFSheet { get; set; }

        /// <remarks />
        [DataMember]
        public int BeginPDFSheet { get; set; }

        /// <remarks />
        [DataMember]
        public int BeginPosition { get; set; }

        /// <remarks />
        [DataMember]
        public int BeginPresentation { get; set; }

        /// <remarks />
        [DataMember]
        public int BeginView { get; set; }

        /// <remarks />
        [DataMember]
        public int EndPDFSheet { get; set; }

        /// <remarks />
        [DataMember]
        public int EndDWFSheet { get; set; }

        /// <remarks />
        [DataMember]
        public int EndPosition { get; set; }

        /// <remarks />
        [DataMember]
        public int EndPresentation { get; set; }

        /// <remarks />
        [DataMember]
        public int EndView { get; set; }

        /// <remarks />
        [DataMember]
        public int EnableLargeAssmMode { get; set; }

        /// <remarks />
        [DataMember]
        public int EnableMarkupEdits { get; set; }

        /// <remarks />
        [DataMember]
        public int EnableMarkups { get; set; }

        /// <remarks />
        [DataMember]
        public int EnableMeasure { get; set; }

        /// <remarks />
        [DataMember]
        public int EnablePrinting { get; set; }

        /// <remarks />
        [DataMember]
        public AccuracyEnum FacetQuality { get; set; }

        /// <remarks />
        [DataMember]
        public int Assm3dModels { get; set; }

        /// <remarks />
        [DataMember]
        public int AssmAllMembers { get; set; }

        /// <remarks />
        [DataMember]
        public int Inc3DModel { get; set; }

        /// <remarks />
        [DataMember]
        public int IncEmptyProps { get; set; }

        /// <remarks />
        [DataMember]
        public int IncSheetTables { get; set; }

        /// <remarks />
        [DataMember]
        public int Instructions { get; set; }

        /// <remarks />
        [DataMember]
        public int Part3DModels { get; set; }

        /// <remarks />
        [DataMember]
        public int PartAllMembers { get; set; }

        /// <remarks />
        [DataMember]
        public int LaunchViewer { get; set; }

        /// <remarks />
        [DataMember]
        public string OutputPath { get; set; }

        /// <remarks />
        [DataMember]
        public int OverrideSheetColor { get; set; }

        /// <remarks />
        [DataMember]
        public string Password { get; set; }

        /// <remarks />
        [DataMember]
        public ItemRange PositionRange { get; set; }

        /// <remarks />
        [DataMember]
        public ItemRange PresentationRange { get; set; }

        /// <remarks />
        [DataMember]
        public int Publish3DModels { get; set; }

        /// <remarks />
        [DataMember]
        public int PublishAllSheets { get; set; }

        /// <remarks />
        [DataMember]
        public int PublishCompProps { get; set; }

        /// <remarks />
        [DataMember]
        public int PublishMassProps { get; set; }

        /// <remarks />
        [DataMember]
        public DWFPublishModeEnum PublishMode { get; set; }

        /// <remarks />
        [DataMember]
        public int PublishScreenshot { get; set; }

        /// <remarks />
        [DataMember]
        public int RemLineWeights { get; set; }

        /// <remarks />
        [DataMember]
        public int ScreenshotDPI { get; set; }

        /// <remarks />
        [DataMember]
        public int SheetColor { get; set; }

        /// <remarks />
        [DataMember]
        public int SheetMetalFlatPattern { get; set; }

        /// <remarks />
        [DataMember]
        public int SheetMetalPart { get; set; }

        /// <remarks />
        [DataMember]
        public int SheetMetalStyleInfo { get; set; }

        /// <remarks />
        [DataMember]
        public ItemRange SheetDWFRange { get; set; }

        /// <remarks />
        [DataMember]
        public PrintRangeEnum SheetPDFRange { get; set; }

        /// <remarks />
        [DataMember]
        public int TranscriptAPICall { get; set; }

        /// <remarks />
        [DataMember]
        public int VectorResolution { get; set; }

        /// <remarks />
        [DataMember]
        public ItemRange ViewRange { get; set; }

        /// <remarks />
        [DataMember]
        public int WeldmentPrepare { get; set; }

        /// <remarks />
        [DataMember]
        public int WeldmentSymbol { get; set; }

        /// <remarks />
        [DataMember]
        public string PrintPrinterName { get; set; }

        /// <remarks />
        [DataMember]
        public string PrintOutFileExt { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintGrayScale { get; set; }

        /// <remarks />
        [DataMember]
        public ItemRange PrintSheetRange { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintSheetFrom { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintSheetTo { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintAllSheets { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintCopiesNumber { get; set; }

        /// <remarks />
        [DataMember]
        public string PrintPaperSize { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintGlobalPage { get; set; }

        /// <remarks />
        [DataMember]
        public double PrintPaperWidth { get; set; }

        /// <remarks />
        [DataMember]
        public double PrintPaperHeight { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintLandscape { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintRotate90 { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintColorsBlack { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintLineWeights { get; set; }

        /// <remarks />
        [DataMember]
        public PrintScaleType PrintScaleType { get; set; }

        /// <remarks />
        [DataMember]
        public int PrintTilingEnabled { get; set; }

        /// <remarks />
        [DataMember]
        public double PrintCustomScale { get; set; }

        /// <remarks />
        [DataMember]
        public int SettingsGlobalDWF { get; set; }

        /// <remarks />
        [DataMember]
        public int SettingsGlobalPDF { get; set; }

        /// <remarks />
        [DataMember]
        public Size ImageSize { get; set; }

        /// <remarks />
        [DataMember]
        public int ImageTransparency { get; set; }

        /// <summary>
        ///     OnDeserializing
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Runs before stored members are read, so the values below are what any member missing
            // from a payload ends up with.
            OnDeserializing();
        }

        /// <summary>
        ///     OnDeserializing
        /// </summary>
        private void OnDeserializing()
        {
            // ImageTransparency is set to 0 explicitly, the value an int has anyway; ImageSize
            // starts at Size.Empty.
            ImageTransparency = 0;
            ImageSize = Size.Empty;
            // Both BOM switches start at 1. Each Begin/End pair for DWF sheets, PDF sheets,
            // positions, presentations and views then starts as 1..1, next to range members that
            // all start at CurrentItem further down.
            BOMPartsOnly = 1;
            BOMStructured = 1;
            BeginDWFSheet = 1;
            BeginPDFSheet = 1;
            BeginPosition = 1;
            BeginPresentation = 1;
            BeginView = 1;
            EndPDFSheet = 1;
            EndDWFSheet = 1;
            EndPosition = 1;
            EndPresentation = 1;
            EndView = 1;
            // Of the Enable switches only EnableMarkupEdits is set to 1; EnableMarkups,
            // EnableMeasure, EnablePrinting and EnableLargeAssmMode are skipped and stay 0.
            // FacetQuality starts at kHigh.
            EnableMarkupEdits = 1;
            FacetQuality = AccuracyEnum.kHigh;
            // OutputPath and Password start empty rather than null, as do the print strings below,
            // so every string member is non-null after initialization.
            OutputPath = "";
            Password = "";
            // All five ItemRange members start at CurrentItem: PositionRange, PresentationRange,
            // SheetDWFRange, ViewRange and PrintSheetRange.
            PositionRange = ItemRange.CurrentItem;
            PresentationRange = ItemRange.CurrentItem;
            // PublishCompProps and PublishMassProps start at 1 with PublishMode kBasicDWFPublish;
            // Publish3DModels, PublishAllSheets and PublishScreenshot stay 0.
            PublishCompProps = 1;
            PublishMassProps = 1;
            PublishMode = DWFPublishModeEnum.kBasicDWFPublish;
            // ScreenshotDPI 96 and VectorResolution 400 are plain ints that nothing in this class
            // range-checks.
            ScreenshotDPI = 96;
            // SheetMetalPart is the only sheet-metal switch set to 1; SheetMetalFlatPattern and
            // SheetMetalStyleInfo stay 0, as do both Weldment switches.
            SheetMetalPart = 1;
            SheetDWFRange = ItemRange.CurrentItem;
            // SheetPDFRange is a PrintRangeEnum, not an ItemRange like SheetDWFRange, so the two
            // sheet ranges take values from different types; here it starts at kPrintCurrentSheet.
            SheetPDFRange = PrintRangeEnum.kPrintCurrentSheet;
            VectorResolution = 400;
            ViewRange = ItemRange.CurrentItem;
            // The print defaults are: no printer name or output extension, sheets 1..1 on the
            // current item, one copy, and PrintPaperSize "Default". PrintGrayScale,
            // PrintAllSheets, PrintLandscape, PrintRotate90, PrintColorsBlack, PrintLineWeights,
            // PrintTilingEnabled and PrintGlobalPage are skipped and stay 0.
            PrintPrinterName = "";
            PrintOutFileExt = "";
            PrintSheetRange = ItemRange.CurrentItem;
            PrintSheetFrom = 1;
            PrintSheetTo = 1;
            PrintCopiesNumber = 1;
            PrintPaperSize = "Default";
            // Width 297 is smaller than height 420. These doubles sit beside PrintPaperSize
            // "Default", and nothing here relates the two. PrintCustomScale starts at 1 with
            // PrintScaleType Model11.
            PrintPaperWidth = 297;
            PrintPaperHeight = 420;
            PrintScaleType = PrintScaleType.Model11;
            PrintCustomScale = 1;
            // Both SettingsGlobal switches are set to 0 explicitly, the same value an unset int
            // would hold.
            SettingsGlobalDWF = 0;
            SettingsGlobalPDF = 0;
        }
    }
}
