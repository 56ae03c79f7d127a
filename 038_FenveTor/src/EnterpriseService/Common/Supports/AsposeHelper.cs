/*
 * Reads watermark settings from an XML string and uses Aspose.Pdf to stamp each page of a PDF with
 * a rotated text watermark, header and footer text and an optional frame. It also renders the
 * first page of a PDF as a JPEG thumbnail. AddWatermarks calls ParseWatermarks to fill the
 * thread-static m_cSettings, then builds TextStamp objects from it through the Calc helpers. It
 * then copies the input through two temporary PDFs: one with form fields removed, and one produced
 * by PDFTronUtils.ResizePagesContent with the computed offset. The stamps and frame annotations go
 * onto every page of the second copy, which is saved to the output path.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Aspose.Pdf;
using Aspose.Pdf.Annotations;
using Aspose.Pdf.Devices;
using Aspose.Pdf.Facades;
using Aspose.Pdf.Text;
using Color = System.Drawing.Color;
using FontStyle = System.Drawing.FontStyle;
using Font = Aspose.Pdf.Text.Font;
using Resolution = Aspose.Pdf.Devices.Resolution;
using FenveTor.EnterpriseService.Contracts.Exceptions;
using System.Threading.Tasks;

namespace FenveTor.EnterpriseService.Common.Supports
{
    /// <summary>
    /// Static helpers that stamp a PDF with watermark text, header/footer text and a frame, and
    /// render a first-page thumbnail. Settings live in one thread-static field that each call fills
    /// afresh, so calls do not share them.
    /// </summary>
    public static class AsposeHelper
    {
        private static Aspose.Pdf.License m_PdfLic = null;

        private const string m_Lic = "Aspose.Total.NET.lic";

        /// <summary>
        /// Runs once per AppDomain before the class is first used, so the license is set before any
        /// Document is opened here; if SetLicense throws, every later use of the type fails with
        /// TypeInitializationException.
        /// </summary>
        static AsposeHelper()
        {
            m_PdfLic = new Aspose.Pdf.License();

            m_PdfLic.SetLicense(m_Lic);
        }

        /// <summary>
        /// The XPath starts with //, so the search runs from the document root rather than only
        /// under ptrNodeWM, and it returns the first element whose lower-cased local name equals
        /// pszAttr; pszAttr must therefore be lower case. Returns that element's InnerText, or an
        /// empty string when nothing matches.
        /// </summary>
        private static string GetNodeText(string pszAttr, XmlNode ptrNodeWM)
        {
            string cs = "";

            // translate lower-cases the element name and local-name ignores namespaces, so for
            // example <TitleText> in any namespace matches "titletext".
            string strXPath = "//*[translate(local-name(),'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='" + pszAttr + "']";

            XmlNode node = ptrNodeWM.SelectSingleNode(strXPath);

            if (node != null)
            {
                cs = node.InnerText;
            }

            return cs;
        }

        /// <summary>
        /// Leaves strSetting unchanged when the element is missing or empty.
        /// </summary>
        private static void SetStringSetting(string pszAttr, XmlNode ptrNodeWM, ref string strSetting)
        {
            string cs = GetNodeText(pszAttr, ptrNodeWM);

            if (!string.IsNullOrEmpty(cs))
            {
                strSetting = cs;
            }
        }

        /// <summary>
        /// Returns true only when the element exists with non-empty text; int.Parse throws
        /// FormatException for text such as "12pt" and OverflowException beyond Int32, and
        /// ParseWatermarks does not catch either.
        /// </summary>
        private static bool SetIntSetting(string pszAttr, XmlNode ptrNodeWM, ref int nSetting)
        {
            bool bRetValue = false;

            string csNode = GetNodeText(pszAttr, ptrNodeWM);

            if (!string.IsNullOrEmpty(csNode))
            {
                nSetting = int.Parse(csNode);

                bRetValue = true;
            }

            return bRetValue;
        }

        /// <summary>
        /// LoadXml throws XmlException on malformed input, and AddWatermarks calls this outside its
        /// try, so that exception reaches the caller unwrapped. Returns false without touching
        /// m_cSettings when no element named Watermark exists in any namespace.
        /// </summary>
        private static bool ParseWatermarks(string strWatermarks)
        {
            bool bResult = false;

            XmlDocument xmlWMDoc = new XmlDocument();

            xmlWMDoc.LoadXml(strWatermarks);

            XmlNode ptrWMNode = xmlWMDoc.SelectSingleNode("//*[local-name() = 'Watermark']");

            if (ptrWMNode != null)
            {
                m_cSettings = new StampSettings();

                // Each setting comes from the first matching element anywhere in the XML, because
                // GetNodeText searches from the root and not just inside the Watermark element.
                SetStringSetting("text", ptrWMNode, ref m_cSettings.m_csText);

                SetStringSetting("font", ptrWMNode, ref m_cSettings.m_csFont);
                SetIntSetting("size", ptrWMNode, ref m_cSettings.m_iFSize);
                // A missing angle falls back to 45 degrees, unlike the other settings, which stay
                // zero or empty.
                if (!SetIntSetting("angle", ptrWMNode, ref m_cSettings.m_iAngle))
                {
                    m_cSettings.m_iAngle = 45;
                }

                SetIntSetting("style", ptrWMNode, ref m_cSettings.m_iStyle);
                SetIntSetting("color", ptrWMNode, ref m_cSettings.m_iColor);
                SetIntSetting("framewidth", ptrWMNode, ref m_cSettings.m_iFrameWidth);

                SetStringSetting("titletext", ptrWMNode, ref m_cSettings.m_csTitText);
                // Turns CRLF into the two-character marker backslash-n that CalcTitStamp splits
                // on, so "A\r\nB" becomes "A\\nB"; the ?. keeps a missing title text as null.
                m_cSettings.m_csTitText = m_cSettings.m_csTitText?.Replace("\r\n", "\\n");

                SetStringSetting("titlefont", ptrWMNode, ref m_cSettings.m_csTitFont);
                SetIntSetting("titlefontsize", ptrWMNode, ref m_cSettings.m_iTitFSize);
                SetIntSetting("titlestyle", ptrWMNode, ref m_cSettings.m_iTitStyle);

                SetIntSetting("transparency", ptrWMNode, ref m_cSettings.m_iOpacity);

                bResult = true;
            }

            return bResult;
        }

        /// <summary>
        /// A value type, so CalcTitStamp receives it by ref to make its default font and size land
        /// in m_cSettings itself rather than in a copy.
        /// </summary>
        private struct StampSettings
        {
            internal int m_iAngle;
            internal int m_iColor;
            internal int m_iFrameWidth;
            internal int m_iFSize;
            internal int m_iOpacity;
            internal int m_iStyle;
            internal int m_iTitFSize;
            internal int m_iTitStyle;
            internal string m_csFont;
            internal string m_csText;
            internal string m_csTitFont;
            internal string m_csTitText;
        }

        /// <summary>
        /// One per thread and reset by ParseWatermarks on each call, so a setting missing from one
        /// request does not keep the value from an earlier request.
        /// </summary>
        [ThreadStatic]
        private static StampSettings m_cSettings = new StampSettings();

        /// <summary>
        /// Bit masks tested against m_iTitStyle; in CalcTitStamp they also pick the H or F tag that
        /// is extracted from the title text.
        /// </summary>
        private const int	WMTS_HEADER			=  1;
	    private const int	WMTS_FOOTER			=  2;


        #region Utility functions

        /// <summary>
        /// Clamps to 0..100 and inverts, so transparency 30 gives opacity 0.7, -5 gives 1.0 and 150
        /// gives 0.0.
        /// </summary>
        private static double CalcOpacity(int iTransparency)
        {
            if (iTransparency < 0)
                iTransparency = 0;

            if (iTransparency > 100)
                iTransparency = 100;

            return (1.0 - ((double)iTransparency / 100.0));
        }

        /// <summary>
        /// Only bit 32 (Bold) and bit 64 (Italic) are read, so a style of 96 gives Bold|Italic, and
        /// every other bit is ignored here.
        /// </summary>
        private static FontStyles CalcFontStyle(int iFontStyle)
        {
            int iValue = 0;

		    if ((iFontStyle & 32) != 0)		// ETB
			    iValue |= (int)FontStyles.Bold;

		    if ((iFontStyle & 64) != 0)		// ITLC
                iValue |= (int)FontStyles.Italic;

            return (FontStyles)iValue;
        }

        /// <summary>
        /// Reads the low two bits of the watermark style: 1 is Left, 2 is Right, and 0 or 3 is
        /// Center, so a style of 0x22 gives Right.
        /// </summary>
        private static HorizontalAlignment CalcTextHorAlignment(int iFontStyle)
        {
            HorizontalAlignment eHor = HorizontalAlignment.None;

            int iValue = iFontStyle & 0x00000003;

		    if (iValue == 0)
			    iValue += 3;

            switch (iValue)
            {
                case  3: eHor = HorizontalAlignment.Center; break;
                case  1: eHor = HorizontalAlignment.Left;   break;
                case  2: eHor = HorizontalAlignment.Right;  break;
            }

            return eHor;
        }

        /// <summary>
        /// Title styles use bits 0 and 1 for header and footer, so alignment lives in 0x04 (Left),
        /// 0x08 (Right) and 0x10 (Center). Center takes priority over Left and Left over Right, so
        /// 0x14 gives Center, and no bit set gives None.
        /// </summary>
        private static HorizontalAlignment CalcTitHorAlignment(int iFontStyle)
        {
            HorizontalAlignment eHor = HorizontalAlignment.None;

            int iValue = iFontStyle & 0x0000001C;

		    if ((iValue & 0x00000010) != 0)
			    eHor = HorizontalAlignment.Center;
		    else
                if ((iValue & 0x00000004) != 0)
                    eHor = HorizontalAlignment.Left;
                else
                    if ((iValue & 0x00000008) != 0)
                        eHor = HorizontalAlignment.Right;

            return eHor;
        }

        /// <summary>
        /// Reads bits 2 and 3 of the watermark style: 0x04 is Top, 0x08 is Bottom, and 0 or 0x0C is
        /// Center. For example, style 0x29 gives Bottom here, Left from CalcTextHorAlignment and
        /// Bold from CalcFontStyle.
        /// </summary>
        private static VerticalAlignment CalcTextVerAlignment(int iFontStyle)
        {
            VerticalAlignment eVert = VerticalAlignment.None;

            int iValue = iFontStyle & 0x0000000C;

		    if (iValue == 0)
			    iValue += 12;

            switch (iValue)
            {
                case 0x00000008:  eVert = VerticalAlignment.Bottom;  break;
                case 0x00000004:  eVert = VerticalAlignment.Top;     break;
                case 0x0000000C:  eVert = VerticalAlignment.Center;  break;
            }

            return eVert;
        }

        /// <summary>
        /// Returns the text between the first &lt;arg&gt; and the first &lt;/arg&gt;, so
        /// "&lt;H&gt;Top&lt;/H&gt;&lt;F&gt;End&lt;/F&gt;" with "F" gives "End". The result is empty
        /// when either tag is absent or the input is null or empty; a closing tag placed before the
        /// opening one makes nTextLen negative, and Substring then throws.
        /// </summary>
        private static string ExtractTag(string strInput, string strArg)
        {
            string csResult = "";

            if (!string.IsNullOrEmpty(strInput))
            {
                string strStart = "<" + strArg + ">";
                string strEnd = "</" + strArg + ">";

                int nStartPos = strInput.IndexOf(strStart);
                int nEndPos = strInput.IndexOf(strEnd);

                if ((nStartPos != -1) && (nEndPos != -1))
                {
                    int nLen = strStart.Length;
                    int nTextLen = nEndPos - (nStartPos + nLen);

                    csResult = strInput.Substring(nStartPos + nLen, nTextLen);
                }
            }

            return csResult;
        }

        /// <summary>
        /// m_csFont is the font CalcTitStamp passes to FormattedText, and it becomes Arial when
        /// empty; a title size of zero or less becomes 12.
        /// </summary>
        private static void AdjustStampSettings(ref StampSettings cSettings)
        {
            if (string.IsNullOrEmpty(cSettings.m_csFont))
            {
                cSettings.m_csFont = "Arial";
            }

            if (cSettings.m_iTitFSize <= 0)
            {
                cSettings.m_iTitFSize = 12;
            }
        }

        /// <summary>
        /// Returns null and leaves bFlag and the settings untouched (fHeight is still zeroed) when
        /// neither the iMask bit is set nor a matching &lt;H&gt; or &lt;F&gt; section exists.
        /// Otherwise it builds a black multi-line stamp, reports its height through fHeight so
        /// AddWatermarks can reserve room, and sets bFlag to true.
        /// </summary>
        private static TextStamp CalcTitStamp(ref StampSettings cSettings, int iMask, VerticalAlignment eVert, ref bool bFlag, ref float fHeight)
        {
            TextStamp txStamp = null;

            fHeight = 0;

            string csArg = (iMask == WMTS_HEADER ? "H" : "F");

            string csDivText = ExtractTag(cSettings.m_csTitText, csArg);

            // Example: with title text "<F>Foot</F>" and title style 1, the header is built from
            // the whole title text including its tags, because there is no <H> section. The footer
            // gets "Foot" even though bit 2 is clear, because its tag is present.
            if (((cSettings.m_iTitStyle & iMask) != 0) || !string.IsNullOrEmpty(csDivText))
            {
                // Mutates the call's settings through ref, so the default font and size also
                // persist in m_cSettings.
                AdjustStampSettings(ref cSettings);

                if (string.IsNullOrEmpty(csDivText))
                {
                    csDivText = cSettings.m_csTitText;
                }

                // RemoveEmptyEntries drops blank lines; text made only of markers leaves the array
                // empty, and indexing [0] then throws.
                string[] csTextArr = csDivText.Split(new string[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Identity_h encoding lets the text use any Unicode characters of the chosen font.
                FormattedText formattedEmailFooter = new FormattedText(csTextArr[0], Color.FromArgb(0, 0, 0), cSettings.m_csFont, EncodingType.Identity_h, false, cSettings.m_iTitFSize);

                if (csTextArr.Length > 1)
			    {
				    for (int iPass = 1; iPass < csTextArr.Length; iPass++)
					    formattedEmailFooter.AddNewLineText(csTextArr[iPass]);
			    }

                txStamp = new TextStamp(formattedEmailFooter);

                TextState txState = txStamp.TextState;
                FontStyles eFontStyle = CalcFontStyle(cSettings.m_iTitStyle);

                txStamp.BottomMargin = 0;
                txStamp.LeftMargin = 0;
                txStamp.RightMargin = 0;
                txStamp.TopMargin = 0;

                txState.FontStyle = eFontStyle;
                txState.ForegroundColor = Aspose.Pdf.Color.FromRgb(Color.FromArgb(0, 0, 0));

                // The typeface is looked up by m_csTitFont; when FindFont returns null, the stamp
                // keeps the font given to FormattedText.
                Font txFont = FontRepository.FindFont(cSettings.m_csTitFont, eFontStyle, true);

                if (txFont != null)
                {
                    txFont.FontOptions.NotifyAboutFontEmbeddingError = false;

                    txState.Font = txFont;
                }

                txState.FontSize = cSettings.m_iTitFSize;

                // Line height times line count, so a TextHeight of 14 with three lines reserves 42
                // points.
                fHeight = formattedEmailFooter.TextHeight * csTextArr.Length;

                txStamp.HorizontalAlignment = CalcTitHorAlignment(cSettings.m_iTitStyle);
                txStamp.VerticalAlignment = eVert;

                txStamp.Opacity = 1.0;

                bFlag = true;
            }

            return txStamp;
        }



        /// <summary>
        /// Adds a black polyline annotation, nLineWidth thick, tracing a box inset by dbMargins,
        /// with corners shifted by half the line width. Example: a 612 x 792 page, margin 10 and
        /// width 2 give width 606 and height 786, and the points are (9,9), (9,785), (605,785),
        /// (605,9) and (8,9), inside the rect (10,10,606,786).
        /// </summary>
        private static void AddFrameAnnotation(Page page, float dbMargins, int nLineWidth)
        {
            float width = 0.0f, height = 0.0f;
            width = (float)page.GetPageRect(false).Width - (dbMargins - (nLineWidth * 2));
            height = (float)page.GetPageRect(false).Height - (dbMargins - (nLineWidth * 2));

            double dbHalfLineWidth = nLineWidth / 2.0;

            Point[] points = 
            {
                new Point(dbMargins - dbHalfLineWidth, dbMargins - dbHalfLineWidth), 
                new Point(dbMargins - dbHalfLineWidth, height - dbHalfLineWidth), 
                new Point(width - dbHalfLineWidth, height - dbHalfLineWidth), 
                new Point(width - dbHalfLineWidth, dbMargins - dbHalfLineWidth), 
                new Point(dbMargins - nLineWidth, dbMargins - dbHalfLineWidth)
            };

            
            Aspose.Pdf.Rectangle rect = new Aspose.Pdf.Rectangle(dbMargins, dbMargins, width, height);
            PolylineAnnotation polyline = new PolylineAnnotation(page, rect, points);
            polyline.Color = Aspose.Pdf.Color.Black;
            polyline.Border = new Aspose.Pdf.Annotations.Border(polyline);
            polyline.Border.Width = nLineWidth;
            page.Annotations.Add(polyline);
        }

        #endregion


        /// <summary>
        /// Returns false, and writes no output, when the XML has no Watermark element or when no
        /// watermark text, title stamp or frame is requested; otherwise it writes strOutputFile and
        /// returns true. Exceptions inside the try, including those from Aspose or PDFTronUtils,
        /// are rethrown as EnterpriseServiceException naming the input file.
        /// </summary>
        public static bool AddWatermarks(string strWatermarks, string strInputFile, string strOutputFile)
        {
            bool bRetValue = false;

            if (ParseWatermarks(strWatermarks))
            {
                Document document = null;

                bool needFixPage = false;
                

                try
                {

                    // m_iColor holds red in the low byte, green in the next and blue in the third,
                    // so 0x0000FF is red and 0xFF0000 is blue; the top byte is ignored.
                    Aspose.Pdf.Color clrStamp = Aspose.Pdf.Color.FromRgb(Color.FromArgb((m_cSettings.m_iColor & 0x000000ff), (m_cSettings.m_iColor & 0x0000ff00) >> 8, (m_cSettings.m_iColor & 0x00ff0000) >> 16));
                    double dbOpacity = CalcOpacity(m_cSettings.m_iOpacity);

                    TextStamp txStamp = null;
                    TextStamp textStampH = null;
                    TextStamp textStampF = null;


                    if (!string.IsNullOrEmpty(m_cSettings.m_csText))
                    {
                        txStamp = new TextStamp(m_cSettings.m_csText);

                        TextState txState = txStamp.TextState;

                        FontStyles eFontStyle = CalcFontStyle(m_cSettings.m_iStyle);

                        txStamp.BottomMargin = 0;
                        txStamp.LeftMargin = 0;
                        txStamp.RightMargin = 0;
                        txStamp.TopMargin = 0;

                        // 45 degrees unless the XML gave an angle.
                        txStamp.RotateAngle = m_cSettings.m_iAngle;

                        txState.FontStyle = eFontStyle;
                        txState.ForegroundColor = clrStamp;

                        if (!string.IsNullOrEmpty(m_cSettings.m_csFont))
                        {
                            Font txFont = FontRepository.FindFont(m_cSettings.m_csFont, eFontStyle, true);

                            if (txFont != null)
                            {
                                txFont.FontOptions.NotifyAboutFontEmbeddingError = false;

                                txState.Font = txFont;
                            }
                        }

                        // A size of zero or less keeps Aspose's default font size.
                        if (m_cSettings.m_iFSize > 0)
                        {
                            txState.FontSize = m_cSettings.m_iFSize;
                        }

                        txStamp.HorizontalAlignment = CalcTextHorAlignment(m_cSettings.m_iStyle);
                        txStamp.VerticalAlignment = CalcTextVerAlignment(m_cSettings.m_iStyle);

                        txStamp.Opacity = dbOpacity;

                        needFixPage = true;
                    }

                    float fHeightH = 0;
                    float fHeightF = 0;

                    if (!string.IsNullOrEmpty(m_cSettings.m_csTitText))
                    {
                        // Title text with neither the header nor the footer bit set is shown as a
                        // header; this change stays in m_cSettings for the rest of the call.
                        if ((m_cSettings.m_iTitStyle & (WMTS_HEADER + WMTS_FOOTER)) == 0)
                        {
                            m_cSettings.m_iTitStyle |= WMTS_HEADER;
                        }

                        // Both calls share needFixPage, and each sets it only when it actually
                        // builds a stamp.
                        textStampH = CalcTitStamp(ref m_cSettings, WMTS_HEADER, VerticalAlignment.Top, ref needFixPage, ref fHeightH);
                        textStampF = CalcTitStamp(ref m_cSettings, WMTS_FOOTER, VerticalAlignment.Bottom, ref needFixPage, ref fHeightF);
                    }

                    if (m_cSettings.m_iFrameWidth > 0)
                    {
                        needFixPage = true;
                    }

                    if (needFixPage)
                    {
                        float fOffset = 0;
                        float fOffsetH = 0;
                        float fOffsetF = 0;

                        if (textStampH != null)
                        {
                            fOffsetH = fHeightH;
                        }

                        if (textStampF != null)
                        {
                            fOffsetF = fHeightF;
                        }

                        // The reserved border is the taller of header and footer, not their sum,
                        // and a frame adds twice its width plus 2; for example, header 42, footer
                        // 14 and frame 3 give 42 + 8 = 50.
                        fOffset = Math.Max(fOffsetF, fOffsetH);

                        if (m_cSettings.m_iFrameWidth > 0)
                        {
                            fOffset = fOffset + (m_cSettings.m_iFrameWidth * 2 + 2);
                        }

                        document = new Document(strInputFile);

                        if (document.Form.Fields.Length > 0)
                        {
                            // Walks from the last index down, reading Fields afresh on each pass,
                            // so every deletion leaves the remaining lower indexes valid.
                            for (int i = document.Form.Fields.Length - 1; i >= 0; i--)
                            {
                                document.Form.Delete(document.Form.Fields[i]);
                            }
                        }

                        string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(strInputFile);
                        // The temporary files are written next to the input as <name>_Tmp1.pdf and
                        // <name>_Tmp2.pdf; they are deleted only after the final save succeeds.
                        String tempDocIntputPath = Path.Combine(Path.GetDirectoryName(strInputFile), fileNameWithoutExtension + "_Tmp1.pdf");
                        document.Save(tempDocIntputPath, SaveFormat.Pdf);
                        document.Dispose();

                        document = new Document(tempDocIntputPath);
                        String tempDocOutputPath = Path.Combine(Path.GetDirectoryName(strInputFile), fileNameWithoutExtension + "_Tmp2.pdf");
                        PDFTronUtils.ResizePagesContent(tempDocIntputPath, tempDocOutputPath, fOffset);
                        document.Dispose();

                        document = new Document(tempDocOutputPath);

                        PageCollection pgArr = document.Pages;

                        int pages = pgArr.Count;

                        int[] iPages = new int[pages];

                        for (int iPass = 0; iPass < pages; iPass++)
                        {
                            iPages[iPass] = (iPass + 1);

                            // Aspose page collections are 1-based, hence iPass + 1.
                            Page page = (Page)pgArr[iPass + 1];

                            page.PageInfo.Margin.Bottom = page.PageInfo.Margin.Top = page.PageInfo.Margin.Right = page.PageInfo.Margin.Left = 0;
                        }

                        // Moves the stamps right by the reserved border, and the watermark down as
                        // well, so they start inside it; header and footer keep their top and
                        // bottom alignment.
                        if (0 != fOffset)
                        {
                            if (txStamp != null)
                            {
                                txStamp.LeftMargin = fOffset;
                                txStamp.TopMargin = fOffset;
                            }

                            if (textStampF != null)
                            {
                                textStampF.LeftMargin = fOffset;
                            }

                            if (textStampH != null)
                            {
                                textStampH.LeftMargin = fOffset;
                            }
                        }

                        // On each page, stamps are added in the order watermark, footer, header,
                        // and the frame uses the same fOffset as its margin.
                        for (int iPass = 1; iPass <= pages; iPass++)
                        {
                            Page page = (Page)pgArr[iPass];

                            page.PageInfo.Margin.Bottom = page.PageInfo.Margin.Top = page.PageInfo.Margin.Right = page.PageInfo.Margin.Left = 0;

                            if (txStamp != null)
                            {
                                page.AddStamp(txStamp);
                            }

                            if (textStampF != null)
                            {
                                page.AddStamp(textStampF);
                            }

                            if (textStampH != null)
                            {
                                page.AddStamp(textStampH);
                            }


                            if (m_cSettings.m_iFrameWidth > 0)
                            {
                                AddFrameAnnotation(page, fOffset, m_cSettings.m_iFrameWidth);
                            }
                        }

                        document.Save(strOutputFile, SaveFormat.Pdf);

                        document.Dispose();

                        if (File.Exists(tempDocIntputPath))
                        {
                            File.Delete(tempDocIntputPath);
                        }

                        if (File.Exists(tempDocOutputPath))
                        {
                            File.Delete(tempDocOutputPath);
                        }

                        bRetValue = true;
                    }
                }
                catch (Exception ex)
                {
                    throw new EnterpriseServiceException("Invalid '" + Path.GetFileName(strInputFile) + "'", ex);
                }
            }

            return bRetValue;
        }

        /// <summary>
        /// Renders page 1 as a JPEG that fits within iWidth x iHeight, keeping the aspect ratio by
        /// scaling with the smaller ratio. Example: a 612 x 792 page with a 200 x 200 box gives
        /// ratios 0.2525 and 0.3268, so the output is 154 x 200 after truncation. The work runs
        /// synchronously and the method returns a completed Task.
        /// </summary>
        public static Task GenerateThumbnail(string strInputFile,
            string strOutputFile, int iWidth, int iHeight)
        {
            if (string.IsNullOrWhiteSpace(strInputFile))
                throw new InvalidDataException("strInputFile");

            if (null == strOutputFile)
                throw new ArgumentNullException("strOutputFile");




            // Any old thumbnail is removed before rendering, so a failed render leaves no output
            // file.
            if (File.Exists(strOutputFile))
                File.Delete(strOutputFile);

            try
            {
                using (var document = new Document(strInputFile))
                {
                    Page pg = document.Pages[1];

                    var rect = pg.Rect;

                    double dbHeight = rect.Height;
                    double dbWidth = rect.Width;

                    double dbHeightRatio = (double)iHeight / dbHeight;
                    double dbWidthRatio = (double)iWidth / dbWidth;

                    double dbRatio = 1.0;

                    if (dbHeightRatio < dbWidthRatio)
                    {
                        dbRatio = dbHeightRatio;
                    }
                    else
                    {
                        dbRatio = dbWidthRatio;
                    }

                    dbHeight = dbHeight * dbRatio;
                    dbWidth = dbWidth * dbRatio;

                    using (var stream = new FileStream(strOutputFile, FileMode.Create))
                    {
                        // The pixel size comes from the device dimensions; 300 is the resolution
                        // given to JpegDevice.
                        Resolution defRes = new Resolution(300);

                        PageDevice device = new JpegDevice((int)dbWidth, (int)dbHeight, defRes);
                        device.Process(pg, stream);

                        stream.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new EnterpriseServiceException("Invalid '" + Path.GetFileName(strInputFile) + "'", ex);
            }



            return Task.CompletedTask;
        }
    }
}
