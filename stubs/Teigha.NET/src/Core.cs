// Stand-in for the Teigha .NET SDK (CAD drawing SDK and PDF exporter, Teigha.Core): the members the rendition modules call. Activation always refuses, so nothing behind it runs.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Teigha.Core
{
    /// <summary>Errors of the drawing library.</summary>
    public class OdError : Exception
    {
        public OdError(string description) : base(description) { }

        public string description() { return Message; }
    }

    public static class Globals
    {
        /// <summary>
        /// The library's activation. This build holds no activation key: every activation is
        /// refused, so the library cannot be initialised or used.
        /// </summary>
        public static void odActivate(string userInfo, string userSignature)
        {
            throw new OdError("The drawing library is not activated: this build has no activation data.");
        }

        internal static OdError NotActivated()
        {
            return new OdError("The drawing library is not activated.");
        }

        /// <summary>
        /// In the SDK, odrxInitialize starts the drawing runtime with the given system services.
        /// This stub throws instead, so nothing that needs the runtime can start.
        /// </summary>
        public static void odrxInitialize(OdRxSystemServices pSysSvcs) { throw NotActivated(); }
        public static void odrxUninitialize() { throw NotActivated(); }
        public static void odgsInitialize() { throw NotActivated(); }
        public static void odgsUninitialize() { throw NotActivated(); }
        public static OdRxDynamicLinker odrxDynamicLinker() { throw NotActivated(); }
        public static OdRxDictionary odrxClassDictionary() { throw NotActivated(); }
        public static OdRxSystemServices odrxSystemServices() { throw NotActivated(); }
    }

    public class OdRxObject : IDisposable
    {
        /// <summary>
        /// Empty in this stub. In the SDK's generated wrappers, Dispose releases the native object
        /// that the wrapper owns.
        /// </summary>
        public virtual void Dispose() { }
    }

    public class OdRxModule : OdRxObject
    {
        /// <summary>
        /// Always gives a zero pointer here. The SDK's getCPtr returns the native pointer that the
        /// wrapper holds, and zero only for a null object.
        /// </summary>
        public static HandleRef getCPtr(OdRxModule obj) { return new HandleRef(obj, IntPtr.Zero); }
    }

    public class OdRxClass : OdRxObject
    {
        public static OdRxClass cast(OdRxObject obj) { return obj as OdRxClass; }
        public OdRxObject create() { throw Globals.NotActivated(); }
    }

    public class OdRxDynamicLinker : OdRxObject
    {
        public OdRxModule loadApp(string applicationName) { throw Globals.NotActivated(); }
        public OdRxModule loadModule(string moduleFileName) { throw Globals.NotActivated(); }
        public OdRxModule loadModule(string moduleFileName, bool silent) { throw Globals.NotActivated(); }
        public bool unloadModule(string moduleFileName) { throw Globals.NotActivated(); }
    }

    public class OdRxDictionary : OdRxObject
    {
        public OdRxObject getAt(string key) { throw Globals.NotActivated(); }
        public OdRxObject putAt(string key, OdRxObject value) { throw Globals.NotActivated(); }
    }

    public class OdRxVariantValue : OdRxObject
    {
        private readonly object _value;
        public OdRxVariantValue(string value) { _value = value; }
        public OdRxVariantValue(bool value) { _value = value; }
        public OdRxVariantValue(double value) { _value = value; }
        public OdRxVariantValue(int value) { _value = value; }
    }

    public class OdRxObjectPtrArray : List<OdRxObject> { }

    public class OdStringArray : List<string> { }

    public class OdStreamBuf : OdRxObject { }

    public enum FileAccessMode { kFileRead = unchecked((int)0x80000000), kFileWrite = 0x40000000 }
    public enum FileShareMode { kShareDenyReadWrite = 0x10, kShareDenyWrite = 0x20, kShareDenyRead = 0x30, kShareDenyNo = 0x40 }
    public enum FileCreationDisposition { kCreateNew = 1, kCreateAlways = 2, kOpenExisting = 3, kOpenAlways = 4, kTruncateExisting = 5 }
    public enum OdResult { eOk = 0, eInvalidInput = 5 }
    public enum OpenMode { kNotOpen = -1, kForRead = 0, kForWrite = 1, kForNotify = 2 }

    public class OdRxSystemServices : OdRxObject
    {
        public OdStreamBuf createFile(string fileName) { return createFile(fileName, FileAccessMode.kFileRead, FileShareMode.kShareDenyWrite, FileCreationDisposition.kOpenExisting); }
        public virtual OdStreamBuf createFile(string fileName, FileAccessMode accessMode, FileShareMode shareMode, FileCreationDisposition creationDisposition) { throw Globals.NotActivated(); }
    }

    public class RxSystemServicesImpl : OdRxSystemServices
    {
        public RxSystemServicesImpl() { }
    }

    public class MemoryTransaction { }

    public class MemoryManager
    {
        public static MemoryManager GetMemoryManager() { throw Globals.NotActivated(); }
        public MemoryTransaction StartTransaction() { throw Globals.NotActivated(); }
        public void StopTransaction(MemoryTransaction transaction) { throw Globals.NotActivated(); }
        public void StopAll() { throw Globals.NotActivated(); }
    }

    public class OdDbBaseHostAppServices : OdRxObject
    {
        public enum FindFileHint
        {
            kDefault = 0, kFontFile = 1, kCompiledShapeFile = 2, kTrueTypeFontFile = 3, kEmbeddedImageFile = 4,
            kXRefDrawing = 5, kPatternFile = 6, kTXApplication = 7, kFontMapFile = 8, kUnderlayFile = 9
        }

        public virtual string findFile(string filename, OdRxObject pDb, FindFileHint hint) { throw Globals.NotActivated(); }
        public virtual string versionString() { throw Globals.NotActivated(); }
        public virtual OdGsDevice gsBitmapDevice() { throw Globals.NotActivated(); }
    }

    public class OdGsDevice : OdRxObject { }

    public class OdGsModule : OdRxModule
    {
        public OdGsDevice createBitmapDevice() { throw Globals.NotActivated(); }
    }

    public class OdGsPageParams
    {
        public double PaperWidth { get; private set; }
        public double PaperHeight { get; private set; }
        public void set(double paperWidth, double paperHeight) { PaperWidth = paperWidth; PaperHeight = paperHeight; }
    }

    public class OdGsPageParamsArray : List<OdGsPageParams> { }

    public class OdDbHandle
    {
        public OdDbHandle(ulong value) { Value = value; }
        public ulong Value { get; private set; }
    }

    public static class AllPalettes
    {
        public static uint[] getLightPalette() { throw Globals.NotActivated(); }
    }

    public class PDFExportParams : IDisposable
    {
        public enum PDFExportVersions { kPDFv1_0 = 10, kPDFv1_7 = 17 }
        public enum PRCSupport { kDisabled = 0, kAsBrep = 1, kAsMesh = 2 }
        public enum ColorPolicy { kNoPolicy = 0, kMono = 1, kGrayscale = 2 }
        public enum ExportHatchesType { kBitmap = 0, kDrawing = 1, kPdfPaths = 2 }
        [Flags]
        public enum SearchableTextType { kNoSearch = 0, kSHX = 1, kTTF = 2 }
        [Flags]
        public enum PDFExportFlags
        {
            kZeroFlag = 0, kEmbededTTF = 1, kTTFTextAsGeometry = 2, kSHXTextAsGeometry = 4, kSimpleGeomOptimization = 8,
            kEnableLayers = 16, kIncludeOffLayers = 32, kEmbededOptimizedTTF = 64, kUseHLR = 128, kFlateCompression = 256,
            kASCIIHexEncoding = 512, kExportHyperlinks = 1024, kZoomToExtentsMode = 2048
        }

        public uint[] Palette { get; set; }

        public void setDatabase(OdRxObject database) { throw Globals.NotActivated(); }
        public void setVersion(PDFExportVersions version) { throw Globals.NotActivated(); }
        public void setPRCMode(PRCSupport mode) { throw Globals.NotActivated(); }
        public void setPRCContext(OdRxObject context) { throw Globals.NotActivated(); }
        public void setOutput(OdStreamBuf output) { throw Globals.NotActivated(); }
        public void setExportFlags(PDFExportFlags flags) { throw Globals.NotActivated(); }
        public void setColorPolicy(ColorPolicy policy) { throw Globals.NotActivated(); }
        public void setLayouts(OdStringArray layouts) { throw Globals.NotActivated(); }
        public void setPageParams(OdGsPageParamsArray pageParams) { throw Globals.NotActivated(); }
        public void setBackground(uint color) { throw Globals.NotActivated(); }
        public void setSearchableTextType(SearchableTextType type) { throw Globals.NotActivated(); }
        public void setGradientHatchesExportType(ExportHatchesType type) { throw Globals.NotActivated(); }
        public ExportHatchesType gradientHatchesExportType() { throw Globals.NotActivated(); }
        public void setSolidHatchesExportType(ExportHatchesType type) { throw Globals.NotActivated(); }
        public ExportHatchesType solidHatchesExportType() { throw Globals.NotActivated(); }
        public void setOtherHatchesExportType(ExportHatchesType type) { throw Globals.NotActivated(); }
        public ExportHatchesType otherHatchesExportType() { throw Globals.NotActivated(); }
        public void setHatchDPI(ushort dpi) { throw Globals.NotActivated(); }
        public ushort hatchDPI() { throw Globals.NotActivated(); }
        public void setGeomDPI(ushort dpi) { throw Globals.NotActivated(); }
        public ushort geomDPI() { throw Globals.NotActivated(); }

        /// <summary>
        /// Empty here, unlike the SDK, whose Dispose frees the native export parameters.
        /// </summary>
        public void Dispose() { }
    }

    public class OdPdfExport : OdRxObject
    {
        public uint exportPdf(PDFExportParams pParams) { throw Globals.NotActivated(); }
        public string exportPdfErrorCode(uint errorCode) { throw Globals.NotActivated(); }
    }

    public class PdfExportModule : OdRxModule
    {
        public PdfExportModule(IntPtr cPtr, bool cMemoryOwn) { throw Globals.NotActivated(); }
        public OdPdfExport create() { throw Globals.NotActivated(); }
    }
}
