// Stand-in for PDFNet (pdftron, a paid PDF SDK that needs a licence key): the members that the project calls. Every key is refused, so no document can be opened.
using System;
using System.Collections;
using System.IO;
using pdftron.Common;
using pdftron.PDF;
using pdftron.PDF.OCG;
using pdftron.SDF;

namespace pdftron
{
    public static partial class PDFNet
    {
        /// <summary>
        /// Checks the licence key. This stand-in holds no valid key, so every key is refused and
        /// the library stays uninitialised.
        /// </summary>
        public static void Initialize(string licenseKey)
        {
            // Every key, even a valid one, is refused here, whereas the real Initialize accepts a
            // valid licence key and readies the library.
            throw new PDFNetException("The PDFNet licence key is not valid; PDFNet is not initialised.");
        }

        /// <summary>
        /// Does nothing here, whereas the real Terminate frees what the library holds.
        /// </summary>
        public static void Terminate()
        {
        }

        /// <summary>
        /// The document, page, element, builder, layer and tree members below throw this at once
        /// instead of doing their work, so constructors such as PDFDoc's fail and no such object
        /// can be made, unlike the initialised real library.
        /// </summary>
        internal static PDFNetException NotInitialized()
        {
            return new PDFNetException("PDFNet is not initialised: no licence key was accepted.");
        }
    }
}

namespace pdftron.Common
{
    public partial class PDFNetException : Exception
    {
        public PDFNetException(string message)
            : base(message)
        {
        }
    }
}

namespace pdftron.SDF
{
    public partial class SDFDoc
    {
        [Flags]
        public enum SaveOptions
        {
            e_incremental = 1,
            e_remove_unused = 2,
            e_hex_strings = 4,
            e_omit_xref = 8,
            e_linearized = 16,
            e_compatibility = 32
        }
    }

    public partial class Obj
    {
        public Obj FindObj(string key) => throw PDFNet.NotInitialized();
        public bool IsArray() => throw PDFNet.NotInitialized();
        public int Size() => throw PDFNet.NotInitialized();
        public Obj GetAt(int index) => throw PDFNet.NotInitialized();
        public void EraseAt(int index) => throw PDFNet.NotInitialized();
        public Obj PutDict(string key) => throw PDFNet.NotInitialized();
        public Obj PutString(string key, byte[] value) => throw PDFNet.NotInitialized();
        public void PushBack(Obj obj) => throw PDFNet.NotInitialized();
        public Obj PushBackArray() => throw PDFNet.NotInitialized();
    }

    public partial class NameTree
    {
        public static NameTree Create(PDFDoc doc, string name) => throw PDFNet.NotInitialized();
        public void Put(byte[] key, Obj value) => throw PDFNet.NotInitialized();
    }
}

namespace pdftron.FDF
{
    public partial class FDFDoc : IDisposable
    {
        public FDFDoc(FDFDoc other) => throw PDFNet.NotInitialized();
        public static FDFDoc CreateFromXFDF(string xfdf) => throw PDFNet.NotInitialized();
        public void Dispose() { }
    }
}

namespace pdftron.PDF
{
    public partial class PDFDoc : IDisposable
    {
        public enum InsertFlag
        {
            e_none,
            e_insert_bookmark
        }

        public PDFDoc() => throw PDFNet.NotInitialized();
        public PDFDoc(string filepath) => throw PDFNet.NotInitialized();
        public PDFDoc(Stream stream) => throw PDFNet.NotInitialized();

        public Config GetOCGConfig() => throw PDFNet.NotInitialized();
        public Obj CreateIndirectArray() => throw PDFNet.NotInitialized();
        public Obj GetOCGs() => throw PDFNet.NotInitialized();
        public int GetPageCount() => throw PDFNet.NotInitialized();
        public Page GetPage(int pageNumber) => throw PDFNet.NotInitialized();
        public void Save(string path, SDFDoc.SaveOptions flags) => throw PDFNet.NotInitialized();
        public void Save(Stream stream, SDFDoc.SaveOptions flags) => throw PDFNet.NotInitialized();
        public bool InitSecurityHandler() => throw PDFNet.NotInitialized();
        public PageIterator GetPageIterator() => throw PDFNet.NotInitialized();
        public ArrayList ImportPages(ArrayList pages) => throw PDFNet.NotInitialized();
        public Obj GetAcroForm() => throw PDFNet.NotInitialized();
        public Page PageCreate() => throw PDFNet.NotInitialized();
        public Page PageCreate(Rect mediaBox) => throw PDFNet.NotInitialized();
        public void PagePushBack(Page page) => throw PDFNet.NotInitialized();
        public void AddRootBookmark(Bookmark bookmark) => throw PDFNet.NotInitialized();
        public void SetPageLabel(int pageNumber, PageLabel label) => throw PDFNet.NotInitialized();
        public void FDFMerge(pdftron.FDF.FDFDoc fdfDoc) => throw PDFNet.NotInitialized();
        public void RefreshAnnotAppearances() => throw PDFNet.NotInitialized();
        public Obj GetRoot() => throw PDFNet.NotInitialized();
        public void InsertPages(int insertBeforePage, PDFDoc sourceDoc, int startPage, int endPage, InsertFlag flag) => throw PDFNet.NotInitialized();
        /// <summary>
        /// Dispose is empty here, whereas the real one frees the native document, though here no
        /// instance can be built to reach it.
        /// </summary>
        public void Dispose() { }
    }

    public partial class Page
    {
        public Rect GetMediaBox() => throw PDFNet.NotInitialized();
        public double GetPageWidth() => throw PDFNet.NotInitialized();
        public double GetPageHeight() => throw PDFNet.NotInitialized();
    }

    public partial class PageIterator
    {
        public bool HasNext() => throw PDFNet.NotInitialized();
        public Page Current() => throw PDFNet.NotInitialized();
        public void Next() => throw PDFNet.NotInitialized();
    }

    public partial class Rect
    {
        private readonly double _x1, _y1, _x2, _y2;

        public Rect(double x1, double y1, double x2, double y2)
        {
            _x1 = x1;
            _y1 = y1;
            _x2 = x2;
            _y2 = y2;
        }

        public double Width() => Math.Abs(_x2 - _x1);
        public double Height() => Math.Abs(_y2 - _y1);
    }

    public partial class ColorPt
    {
        public ColorPt(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
    }

    public partial class ColorSpace
    {
        public static ColorSpace CreateDeviceRGB() => throw PDFNet.NotInitialized();
    }

    public partial class GState
    {
        public void SetLineWidth(double width) => throw PDFNet.NotInitialized();
        public void SetFillColorSpace(ColorSpace colorSpace) => throw PDFNet.NotInitialized();
        public void SetStrokeColor(ColorPt color) => throw PDFNet.NotInitialized();
        public void SetFillColor(ColorPt color) => throw PDFNet.NotInitialized();
        public void SetTransform(double a, double b, double c, double d, double h, double v) => throw PDFNet.NotInitialized();
    }

    public partial class Element
    {
        public enum Type
        {
            e_null,
            e_path,
            e_text_begin,
            e_text,
            e_text_new_line,
            e_text_end,
            e_image,
            e_inline_image,
            e_shading,
            e_form
        }

        public bool IsOCVisible() => throw PDFNet.NotInitialized();
        public GState GetGState() => throw PDFNet.NotInitialized();
        public new Type GetType() => throw PDFNet.NotInitialized();
    }

    public partial class ElementReader : IDisposable
    {
        public ElementReader() => throw PDFNet.NotInitialized();
        public void Begin(Page page, Context ocgContext) => throw PDFNet.NotInitialized();
        public Element Next() => throw PDFNet.NotInitialized();
        public void End() => throw PDFNet.NotInitialized();
        public void Dispose() { }
    }

    public partial class ElementWriter : IDisposable
    {
        public enum WriteMode
        {
            e_underlay,
            e_overlay,
            e_replacement
        }

        public ElementWriter() => throw PDFNet.NotInitialized();
        public void Begin(Page page) => throw PDFNet.NotInitialized();
        public void Begin(Page page, WriteMode placement, bool pageCoordSys, bool compress) => throw PDFNet.NotInitialized();
        public void WriteElement(Element element) => throw PDFNet.NotInitialized();
        public void WritePlacedElement(Element element) => throw PDFNet.NotInitialized();
        public void End() => throw PDFNet.NotInitialized();
        public void Dispose() { }
    }

    public partial class ElementBuilder : IDisposable
    {
        public ElementBuilder() => throw PDFNet.NotInitialized();
        public Element CreateForm(Page page) => throw PDFNet.NotInitialized();
        public void Dispose() { }
    }

    public partial class Bookmark
    {
        public static Bookmark Create(PDFDoc doc, string text) => throw PDFNet.NotInitialized();
        public void SetAction(Action action) => throw PDFNet.NotInitialized();
    }

    public partial class PageLabel
    {
        public enum Style
        {
            e_decimal,
            e_roman_uppercase,
            e_roman_lowercase,
            e_alphabetic_uppercase,
            e_alphabetic_lowercase,
            e_none
        }

        public static PageLabel Create(PDFDoc doc, Style style, string prefix, int startAt) => throw PDFNet.NotInitialized();
    }

    public partial class Destination
    {
        public static Destination CreateFit(Page page) => throw PDFNet.NotInitialized();
    }

    public partial class Action
    {
        public static Action CreateGoto(Destination dest) => throw PDFNet.NotInitialized();
    }

    public partial class FileSpec
    {
        public static FileSpec Create(PDFDoc doc, string path, bool embed) => throw PDFNet.NotInitialized();
        public Obj GetSDFObj() => throw PDFNet.NotInitialized();
    }
}

namespace pdftron.PDF.OCG
{
    public partial class Config
    {
        public void SetOrder(Obj order) => throw PDFNet.NotInitialized();
    }

    public partial class Context : IDisposable
    {
        public Context(Config config) => throw PDFNet.NotInitialized();
        public void SetNonOCDrawing(bool drawNonOC) => throw PDFNet.NotInitialized();
        public void ResetStates(bool allOn) => throw PDFNet.NotInitialized();
        public void SetState(Group group, bool state) => throw PDFNet.NotInitialized();
        public void Dispose() { }
    }

    public partial class Group
    {
        public Group(Obj ocg) => throw PDFNet.NotInitialized();
        public static Group Create(PDFDoc doc, string name) => throw PDFNet.NotInitialized();
        public string GetName() => throw PDFNet.NotInitialized();
        public void SetName(string name) => throw PDFNet.NotInitialized();
        public void SetInitialState(Config config, bool state) => throw PDFNet.NotInitialized();
        public void SetLocked(Config config, bool locked) => throw PDFNet.NotInitialized();
        public Obj GetSDFObj() => throw PDFNet.NotInitialized();
    }
}
