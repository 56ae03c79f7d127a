// Stand-in for Aspose.Pdf (paid PDF library, not to be used here): the members that the project calls. Licences are always refused; there is no PDF engine.
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Pdf.Annotations;
using Aspose.Pdf.Forms;

namespace Aspose.Pdf
{
    /// <summary>
    /// The licence of the library. This stand-in holds no licence, so every licence is refused.
    /// </summary>
    public partial class License
    {
        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException(string.Format("The licence '{0}' is not valid: this build has no Aspose.Pdf licence.", licenseName));
        }
    }

    internal static class Engine
    {
        internal static NotSupportedException Missing()
        {
            return new NotSupportedException("Aspose.Pdf is not part of this build; PDF documents cannot be read, written or rendered.");
        }
    }

    public enum SaveFormat
    {
        Pdf
    }

    public enum HorizontalAlignment
    {
        None,
        Left,
        Center,
        Right
    }

    public enum VerticalAlignment
    {
        None,
        Top,
        Center,
        Bottom
    }

    public partial class Document : IDisposable
    {
        /// <summary>
        /// Any path throws NotSupportedException in this stub, so no Document is ever built, while
        /// Aspose.Pdf opens and parses the PDF file at that path.
        /// </summary>
        public Document(string filename)
        {
            throw Engine.Missing();
        }

        public PageCollection Pages { get; private set; }

        public Form Form { get; private set; }

        /// <summary>
        /// Always throws NotSupportedException in this stub, while Aspose.Pdf writes the document
        /// to the file in the given format.
        /// </summary>
        public void Save(string outputFileName, SaveFormat format)
        {
            throw Engine.Missing();
        }

        public void Dispose()
        {
        }
    }

    public partial class PageCollection
    {
        private readonly List<Page> _pages = new List<Page>();

        public int Count
        {
            get { return _pages.Count; }
        }

        /// <summary>Pages are numbered from 1.</summary>
        public Page this[int index]
        {
            get { return _pages[index - 1]; }
        }
    }

    public partial class Page
    {
        public Page()
        {
            PageInfo = new PageInfo();
            // Every page gets a fixed 612 by 792 rectangle in this stub, while in Aspose.Pdf the
            // page rectangle is read from the page's crop or media box in the file.
            Rect = new Rectangle(0, 0, 612, 792);
            Annotations = new AnnotationCollection();
        }

        public PageInfo PageInfo { get; private set; }

        public Rectangle Rect { get; set; }

        public AnnotationCollection Annotations { get; private set; }

        /// <summary>
        /// The considerRotation flag is ignored and Rect comes back as is, while Aspose.Pdf swaps
        /// width and height for a rotated page when the flag is true.
        /// </summary>
        public Rectangle GetPageRect(bool considerRotation)
        {
            return Rect;
        }

        public void AddStamp(Stamp stamp)
        {
            // Always throws NotSupportedException in this stub, while Aspose.Pdf draws the stamp
            // onto the page.
            throw Engine.Missing();
        }
    }

    public partial class PageInfo
    {
        public PageInfo()
        {
            Margin = new MarginInfo();
        }

        public MarginInfo Margin { get; set; }
    }

    public partial class MarginInfo
    {
        public double Bottom { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
    }

    public partial class Rectangle
    {
        public Rectangle(double llx, double lly, double urx, double ury)
        {
            LLX = llx;
            LLY = lly;
            URX = urx;
            URY = ury;
        }

        public double LLX { get; set; }
        public double LLY { get; set; }
        public double URX { get; set; }
        public double URY { get; set; }

        public double Width
        {
            get { return URX - LLX; }
        }

        public double Height
        {
            get { return URY - LLY; }
        }
    }

    public partial class Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public partial class Color
    {
        private Color(System.Drawing.Color color)
        {
            Value = color;
        }

        public System.Drawing.Color Value { get; private set; }

        public static Color Black
        {
            get { return new Color(System.Drawing.Color.Black); }
        }

        public static Color FromRgb(System.Drawing.Color color)
        {
            return new Color(color);
        }
    }

    public abstract partial class Stamp
    {
        public double BottomMargin { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public double TopMargin { get; set; }
        public double RotateAngle { get; set; }
        public double Opacity { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
    }

    public partial class TextStamp : Stamp
    {
        public TextStamp(string value)
        {
            Value = value;
            TextState = new Text.TextState();
        }

        /// <summary>
        /// Only the joined text of the formatted text is kept and its colour, font and size are
        /// dropped, while Aspose.Pdf builds the stamp from that formatting as well.
        /// </summary>
        public TextStamp(Facades.FormattedText formattedText)
            : this(formattedText.ToString())
        {
        }

        public string Value { get; set; }

        public Text.TextState TextState { get; private set; }
    }
}

namespace Aspose.Pdf.Forms
{
    public partial class Field
    {
    }

    public partial class Form
    {
        public Field[] Fields { get; private set; }

        public void Delete(Field field)
        {
            throw Engine.Missing();
        }
    }
}

namespace Aspose.Pdf.Annotations
{
    public partial class AnnotationCollection
    {
        private readonly List<Annotation> _items = new List<Annotation>();

        public void Add(Annotation annotation)
        {
            _items.Add(annotation);
        }
    }

    public abstract partial class Annotation
    {
        public Color Color { get; set; }

        public Border Border { get; set; }
    }

    public partial class PolylineAnnotation : Annotation
    {
        public PolylineAnnotation(Page page, Rectangle rect, Point[] vertices)
        {
            Page = page;
            Rect = rect;
            Vertices = vertices;
        }

        public Page Page { get; private set; }
        public Rectangle Rect { get; private set; }
        public Point[] Vertices { get; private set; }
    }

    public partial class Border
    {
        public Border(Annotation parent)
        {
            Parent = parent;
        }

        public Annotation Parent { get; private set; }

        public int Width { get; set; }
    }
}

namespace Aspose.Pdf.Text
{
    [Flags]
    public enum FontStyles
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }

    public partial class TextState
    {
        public FontStyles FontStyle { get; set; }
        public Color ForegroundColor { get; set; }
        public Font Font { get; set; }
        public float FontSize { get; set; }
    }

    public partial class Font
    {
        internal Font(string fontName, FontStyles style)
        {
            FontName = fontName;
            Style = style;
            FontOptions = new FontOptions();
        }

        public string FontName { get; private set; }
        public FontStyles Style { get; private set; }
        public FontOptions FontOptions { get; private set; }
    }

    public partial class FontOptions
    {
        public bool NotifyAboutFontEmbeddingError { get; set; }
    }

    public static partial class FontRepository
    {
        /// <summary>
        /// Fonts come from the machine's font files, which this stand-in cannot read.
        /// </summary>
        public static Font FindFont(string fontName, FontStyles stype, bool ignoreCase)
        {
            throw Engine.Missing();
        }
    }
}

namespace Aspose.Pdf.Facades
{
    public enum EncodingType
    {
        Identity_h
    }

    public partial class FormattedText
    {
        private readonly List<string> _lines = new List<string>();

        /// <summary>
        /// The color, fontName, encoding and embedded arguments are ignored here, and only the text
        /// and the size are kept.
        /// </summary>
        public FormattedText(string text, System.Drawing.Color color, string fontName, EncodingType encoding, bool embedded, float fontSize)
        {
            _lines.Add(text);
            FontSize = fontSize;
        }

        public float FontSize { get; private set; }

        /// <summary>The height of one line; text metrics need the font files, which this stand-in cannot read.</summary>
        public float TextHeight
        {
            get { throw Engine.Missing(); }
        }

        public void AddNewLineText(string newLineText)
        {
            _lines.Add(newLineText);
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, _lines);
        }
    }
}

namespace Aspose.Pdf.Devices
{
    public partial class Resolution
    {
        public Resolution(int value)
        {
            X = value;
            Y = value;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }

    public abstract partial class PageDevice
    {
        public abstract void Process(Page page, Stream output);
    }

    public partial class JpegDevice : PageDevice
    {
        public JpegDevice(int width, int height, Resolution resolution)
        {
            Width = width;
            Height = height;
            Resolution = resolution;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
        public Resolution Resolution { get; private set; }

        /// <summary>
        /// Always throws NotSupportedException in this stub, while Aspose.Pdf renders the page as a
        /// JPEG image into the stream.
        /// </summary>
        public override void Process(Page page, Stream output)
        {
            throw Engine.Missing();
        }
    }
}
