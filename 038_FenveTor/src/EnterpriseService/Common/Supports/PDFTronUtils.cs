using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using pdftron.PDF;
using pdftron.PDF.OCG;
using pdftron.SDF;
using FenveTor.EnterpriseService.Contracts.DataContracts.LayerTranslation;
using FenveTor.Logging;
using Group = pdftron.PDF.OCG.Group;

namespace FenveTor.EnterpriseService.Common.Supports
{
    /// <summary>
    /// Static helpers over PDFNet; every public entry point creates its own PDFTronInitialiser
    /// scope before opening any document, so callers need no setup of their own.
    /// </summary>
    public static class PDFTronUtils
    {
        /// <summary>
        /// Save without any additional save flags
        /// </summary>
        private const SDFDoc.SaveOptions NoSaveOptions = 0;

        /// <summary>
        /// Represents Pdf layer
        /// </summary>
        private class PdfLayer
        {
            /// <summary>
            /// Gets Pdf ocg layer converted from CAD drawings
            /// </summary>
            public Group OcgLayer { get; set; }

            /// <summary>
            /// Gets or sets Pdf group where ocg layer is being added
            /// </summary>
            public string GroupName { get; set; }

            /// <summary>
            /// Gets or sets cad layer name
            /// </summary>
            public string CadLayerName { get; set; }

            /// <summary>
            /// Gets or sets cad layer name with part
            /// </summary>
            public string CadPartLayerName { get; set; }

            /// <summary>
            /// Gets or sets cad part name
            /// </summary>
            public string CadPartName { get; set; }

            /// <summary>
            /// Gets or sets pdf layer name
            /// </summary>
            public string PdfLayerName { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether layer was tranformed
            /// </summary>
            public bool Tranformed { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether layer is mandatory, non-required
            /// </summary>
            public bool Mandatory { get; set; }
        }

        /// <summary>
        /// Apply translation table to existing pdf layers
        /// </summary>
        /// <param name="strRendSrc">Pdf file path for existing rendition</param>
        /// <param name="strRendTarg">Pdf file path for new rendition</param>
        /// <param name="lstRules">Translation rules</param>
        /// <param name="log">Logging</param>
        public static void ApplyTransformationTable(
            string strRendSrc,
            string strRendTarg,
            List<LayerTranslationRule> lstRules,
            Action<string> log)
        {
            using var ptroon = new PDFTronInitialiser();
            using var sourceDocument = new PDFDoc(strRendSrc);

            // A document without an optional-content configuration cannot be renamed, grouped or
            // locked here, so it is rejected before any other work is done.
            var ocgConfig = sourceDocument.GetOCGConfig();
            if (ocgConfig == null)
            {
                throw new InvalidOperationException("PDF has no layers.");
            }

            // The new layer panel order is built into this array and replaces the existing order
            // only after every layer has been processed.
            var orders = sourceDocument.CreateIndirectArray();

            // Create the context.
            using var context = new Context(ocgConfig);
            // Drawing outside optional content is hidden while rules run, so the recolour pass
            // only reaches the content of the layer that is enabled.
            context.SetNonOCDrawing(false);

            var ocgLayerCollection = sourceDocument.GetOCGs();

            var lstLayers = new List<PdfLayer>();
            if (ocgLayerCollection != null && ocgLayerCollection.Size() > 0)
            {
                // Loop through all cad layers
                for (int i = 0, indexCollection = ocgLayerCollection.Size(); i < indexCollection; i++)
                {
                    // The CAD name is captured before any rename, so every rule is tested against
                    // the original name and not against a name an earlier layer's rule produced.
                    var layer = new Group(ocgLayerCollection.GetAt(i));
                    var strLayerName = layer.GetName();

                    var pdfLayer = new PdfLayer()
                    {
                        OcgLayer = layer,
                        PdfLayerName = strLayerName,
                        CadLayerName = strLayerName,
                    };
                    lstLayers.Add(pdfLayer);

                    // Apply transformation rules
                    foreach (var rule in lstRules)
                    {
                        string cadLayer = pdfLayer.CadLayerName;
                        string cadRule = rule.CADLayerValue;

                        // The operator turns the rule value into a pattern. Regex uses the value
                        // unchanged. Any matches every non-empty name. StartsWith anchors the
                        // start, EndsWith the end, and Equals both ends.
                        switch (rule.CADLayerOperator)
                        {
                            case LayerTranslationOperator.Any:
                                cadRule = ".";
                                break;
                            case LayerTranslationOperator.StartsWith:
                                cadRule = string.Format("^{0}", rule.CADLayerValue);
                                break;
                            case LayerTranslationOperator.EndsWith:
                                cadRule = string.Format("{0}$", rule.CADLayerValue);
                                break;
                            case LayerTranslationOperator.Equals:
                                cadRule = string.Format("^{0}$", rule.CADLayerValue);
                                break;
                            case LayerTranslationOperator.Regex:
                                cadRule = rule.CADLayerValue;
                                break;
                            case LayerTranslationOperator.WildCards:
                                cadRule = Microsoft.Win32.TaskScheduler.Wildcard.WildcardToRegex(rule.CADLayerValue);
                                break;
                        }

                        // The rule value is used as a regex without escaping, so characters such
                        // as "." or "+" in a layer value act as pattern syntax.
                        var regex = new Regex(cadRule);

                        // A name such as "PartA|Walls" splits into part "PartA" and layer "Walls".
                        // A name with no "|" keeps the whole name for both the part and the layer.
                        var cadParts = pdfLayer.CadLayerName.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        var isCadPart = cadParts?.Length > 1;

                        pdfLayer.CadPartName = isCadPart ? cadParts[0] : cadLayer;
                        pdfLayer.CadPartLayerName = isCadPart ? cadParts[1] : cadLayer;

                        // Scope decides which name the rule sees. CatalogLayerNameOnly skips part
                        // layers, and CatalogPartLayerNameOnly skips plain layers and matches
                        // against the text after the "|".
                        if (rule.CADLayerScope == LayerTranslationScope.CatalogLayerNameOnly)
                        {
                            if (isCadPart)
                            {
                                continue; // Don't apply rule. Prop bag is not here.
                            }
                        }
                        else if (rule.CADLayerScope == LayerTranslationScope.CatalogPartLayerNameOnly)
                        {
                            if (!isCadPart)
                            {
                                continue; // Don't apply rule. Prop bag is not here.
                            }

                            cadLayer = pdfLayer.CadPartLayerName; // Use cad part layer name
                        }

                        // Use original Layer name to evaluate the rule
                        if (regex.IsMatch(cadLayer))
                        {
                            pdfLayer.GroupName = rule.PDFLayersGroupName;
                            pdfLayer.PdfLayerName = rule.PDFLayerName;

                            log($"Layer: {pdfLayer.CadLayerName}, CAD: {rule.CADLayerValue} [{rule.CADLayerScope} - {rule.CADLayerOperator}], " +
                                $"IsPart: {isCadPart} -> PDF: Layer - {pdfLayer.PdfLayerName}, Group {pdfLayer.GroupName}, Color: {rule.PDFLayerColor}, Width: {rule.LineWidth}");

                            // Colour and line width are applied before the rename, and only for
                            // the first rule that matches.
                            ApplyTransformationRule(rule, sourceDocument, context, layer);

                            // For now we only want layer rename
                            if (!string.IsNullOrEmpty(pdfLayer.PdfLayerName))
                            {
                                layer.SetName(pdfLayer.PdfLayerName);
                            }

                            // A mandatory layer is forced on and locked, and the ShowByDefault
                            // setting is then ignored for it.
                            if (rule.Mandatory)
                            {
                                layer.SetInitialState(ocgConfig, true);
                                layer.SetLocked(ocgConfig, true);
                                pdfLayer.Mandatory = true;
                            }
                            if (!rule.ShowByDefault && !rule.Mandatory)
                            {
                                layer.SetInitialState(ocgConfig, false);
                            }

                            pdfLayer.Tranformed = true;
                            // The first matching rule wins, so the order of the rules list sets
                            // priority.
                            break;
                        }
                    } // End of rules loop
                }

                // Generate OCG Order in proper way
                foreach (var group in lstLayers.Where(x => x.Tranformed && !string.IsNullOrEmpty(x.GroupName)).GroupBy(x => x.GroupName).ToDictionary(g => g.Key, g => g.ToList()).ToList().OrderByDescending(x => x.Value.Count))
                {
                    var layersList = group.Value;
                    var groupName = group.Key;

                    if (string.IsNullOrEmpty(groupName))
                    {
                        continue;
                    }

                    // First entry in array is a group
                    var grpLayer = Group.Create(sourceDocument, groupName);
                    // In the OCG order array, a group entry is the group's own object followed by
                    // a nested array of its child layers.
                    orders.PushBack(grpLayer.GetSDFObj());

                    // Created sub array
                    var arrSubOrders = orders.PushBackArray();

                    // One mandatory child is enough to lock the whole group.
                    if (layersList.Exists(x => x.Mandatory))
                    {
                        grpLayer.SetLocked(ocgConfig, true);
                    }

                    layersList.ForEach(x =>
                    {
                        if (!string.IsNullOrEmpty(x.PdfLayerName))
                        {
                            x.OcgLayer.SetName(x.PdfLayerName);
                        }

                        arrSubOrders.PushBack(x.OcgLayer.GetSDFObj());
                    });
                }

                // Add non-transformed or non-grouped cad layers
                foreach (var layer in lstLayers.Where(x => !x.Tranformed || string.IsNullOrEmpty(x.GroupName)).ToList())
                {
                    orders.PushBack(layer.OcgLayer.GetSDFObj());
                }
            }

            // Drawing outside optional content is turned back on so the context returns to its
            // normal visibility state.
            context.SetNonOCDrawing(true);
            ocgConfig.SetOrder(orders);

            sourceDocument.Save(strRendTarg, NoSaveOptions);
        }

        /// <summary>
        /// Apply layer transformation rule to document with ocg group
        /// </summary>
        /// <param name="rule">The rule to apply</param>
        /// <param name="doc">The document</param>
        /// <param name="ctx">Redenring context of layers thatare currently set visible</param>
        /// <param name="ocg">Target layer</param>
        private static void ApplyTransformationRule(LayerTranslationRule rule, PDFDoc doc, Context ctx, Group ocg)
        {
            // This flag only decides whether fills and strokes are recoloured. The parse on the
            // next line still runs on every call.
            bool colorSet = !string.IsNullOrEmpty(rule.PDFLayerColor);

            var clrNew = ColorTranslator.FromHtml(rule.PDFLayerColor);
            var realColor = new ColorPt(clrNew.R / 255.0, clrNew.G / 255.0, clrNew.B / 255.0);

            // Non-OC drawing is set to false.
            var pageCount = doc.GetPageCount();

            // Only the target layer is switched on, so IsOCVisible below is true only for elements
            // that belong to it.
            ctx.ResetStates(false);
            ctx.SetState(ocg, true);

            using var reader = new ElementReader();

            // Begin reading the file
            using var writer = new ElementWriter();

            for (var pageNum = 1; pageNum <= pageCount; ++pageNum)
            {
                Page page = doc.GetPage(pageNum);

                // Begin reading the page
                reader.Begin(page, ctx);

                // Begin writing to the page
                writer.Begin(page, ElementWriter.WriteMode.e_replacement, false, true);

                Element element;
                while ((element = reader.Next()) != null)
                {
                    if (element.IsOCVisible())
                    {
                        var gs = element.GetGState();
                        try
                        {
                            switch (element.GetType())
                            {
                                case Element.Type.e_path:
                                    {
                                        if (rule.LineWidth > 0.0)
                                        {
                                            gs.SetLineWidth(rule.LineWidth);
                                        }

                                        if (colorSet)
                                        {
                                            gs.SetFillColorSpace(ColorSpace.CreateDeviceRGB());
                                            gs.SetStrokeColor(realColor);
                                            gs.SetFillColor(realColor);
                                        }
                                    }
                                    break;
                                case Element.Type.e_text:
                                    {
                                        if (colorSet)
                                        {
                                            gs.SetFillColor(realColor);
                                        }
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one element is logged and the loop moves on. That
                            // element is still written back with whatever state it had.
                            LogFacade.WriteInformation($"ApplyTransformationRule failed: {ex.Message}.\n{ex}", LogCategory.Error);
                        }
                    }

                    writer.WriteElement(element);
                }
                writer.End();

                reader.End();
            }
        }

        public static bool ConvertToXOD(string source, string output, uint nXODDPI, Action<string> log)
        {
            try
            {
                string pdfTronConverterLocation;
                // When exactly one service process is running, the converter is looked for beside
                // that executable. Otherwise it is looked for beside this assembly.
                var sameProcess = Process.GetProcessesByName("FenveTor.EnterpriseService");
                if (sameProcess.Length == 1)
                {
                    pdfTronConverterLocation = Path.Combine(Path.GetDirectoryName(sameProcess[0].MainModule.FileName), "PDFTronConverter.exe");
                }
                else
                {
                    pdfTronConverterLocation = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "PDFTronConverter.exe");
                }

                // The source and output paths are quoted so that paths with spaces reach the
                // converter as single arguments, followed by the DPI.
                var cmdLine = new StringBuilder(string.Format(@"""{0}"" ""{1}"" {2}", source, output, nXODDPI));
                var cliTools = new ConsoleToolBase();
                cliTools.Execute(pdfTronConverterLocation, cmdLine.ToString(), -1, log, null);
                return true;
            }
            catch(Exception ex)
            {
                // The error is logged and then rethrown, so the method either returns true or
                // throws and never returns false.
                log(string.Format("XOD creation error: {0}", ex.Message));
                throw;
            }
        }

        /// <summary>
        /// Method takes existing PDF document and ReDraw it using new page CTM and resized original contents of each page in order to fit the margins set up
        /// </summary>
        /// <param name="strInputFile">Path to original PDF document</param>
        /// <param name="strOutputFile">Path to save updated PDF document too</param>
        /// <param name="dbMargins">Margins to account for the resize operation</param>
        public static void ResizePagesContent(string strInputFile, string strOutputFile, double dbMargins)
        {
            using var ptronRegistrator = new PDFTronInitialiser();
            using var doc = new PDFDoc(strInputFile);

            // Set up the PDFDoc to be edited
            doc.InitSecurityHandler();
            ArrayList pagesToImport = new ArrayList();

            PageIterator pageItr = doc.GetPageIterator();
            while (pageItr.HasNext())
            {
                pagesToImport.Add(pageItr.Current());
                pageItr.Next();
            }

            using var new_doc = new PDFDoc();
            using var eb = new ElementBuilder();
            using var writer = new ElementWriter();

            // Import pages to the current document and save the placeholder indices.
            ArrayList imported_pages = new_doc.ImportPages(pagesToImport);

            // Remove the AcroForm data
            Obj acroForm = doc.GetAcroForm();
            if (null != acroForm)
            {
                Obj obj = acroForm.FindObj("Forms");
                if ((null != obj) && obj.IsArray())
                {
                    // Entries are erased from the end backward so that erasing one does not shift
                    // the indexes still to be visited.
                    for (int i = obj.Size() - 1; i >= 0; i--)
                    {
                        Obj obj_kid = obj.GetAt(i);
                        if (null != obj_kid)
                            obj.EraseAt(i);
                    }
                }
            }

            // For each page
            for (int index = 0; index < imported_pages.Count; index++)
            {
                Page old_page = (Page)imported_pages[index];

                // The media box is used for both the new page size and the centring offsets.
                Rect CropBox = old_page.GetMediaBox();
                Rect v_rectPageDims = new Rect(0, 0, CropBox.Width(), CropBox.Height());

                // Create a new page
                Page new_page = new_doc.PageCreate(v_rectPageDims);

                writer.Begin(new_page);

                // Create a form with old page contents
                Element element = eb.CreateForm(old_page);

                // Each ratio is the part of the page left after a margin on both sides. Example:
                // width 600 and margin 30 give (600 - 60) / 600 = 0.9. A margin of half the page
                // or more gives zero or a negative scale.
                double dbWidthRatio = (old_page.GetPageWidth() - 2 * dbMargins) / old_page.GetPageWidth();
                double dbHeightRatio = (old_page.GetPageHeight() - 2 * dbMargins) / old_page.GetPageHeight();
                // The smaller ratio is used for both axes, so the content keeps its aspect ratio
                // and fits both margins.
                double dbScaleFactor = Math.Min(dbWidthRatio, dbHeightRatio);

                // The offset centres the scaled content. Example: width 600 at scale 0.9 gives
                // (600 - 540) / 2 = 30.
                double dbXTranslation = (CropBox.Width() - CropBox.Width() * dbScaleFactor) / 2.0;
                double dbYTranslation = (CropBox.Height() - CropBox.Height() * dbScaleFactor) / 2.0;

                double dUnity = Math.Min(dbWidthRatio, dbHeightRatio);
                element.GetGState().SetTransform(dUnity, 0.0, 0.0, dUnity, dbXTranslation, dbYTranslation);

                writer.WritePlacedElement(element);
                writer.End();

                // Push the new page on the last page of the PDF document
                new_doc.PagePushBack(new_page);
            }

            new_doc.Save(strOutputFile, NoSaveOptions);
        }

        /// <summary>
        /// Method takes an existing PDF document without active bookmarks or TOC and creates new actions to bookmark the all the contents assigning it to names passed
        /// </summary>
        /// <param name="srcFilePath">Path to the original PDF file</param>
        /// <param name="destFilePath">Path to save updated PDF file to</param>
        /// <param name="names">List of names to be bookmarked within the document</param>
        /// <param name="log">Handle to Log the output of workflow execution</param>
        public static void CreateBookmarks(string srcFilePath, string destFilePath, IEnumerable<string> names, Action<string> log)
        {
            using var ptronRegistrator = new PDFTronInitialiser();
            using var doc = new PDFDoc(srcFilePath);

            int pageNumber = 1;
            int pageCount = doc.GetPageCount();

            foreach (string sName in names)
            {
                // Names are matched to pages one to one, in order. Names left over once the pages
                // run out are logged and dropped.
                if (pageNumber > pageCount)
                {
                    log(string.Format("PDF has no more pages. PageCount: {1}", sName, pageCount));
                    break;
                }

                log(string.Format("PDF bookmark '{0}'. Page: {1}", sName, pageNumber));

                Bookmark bk = Bookmark.Create(doc, sName);
                doc.AddRootBookmark(bk);

                // Using Label Style to support "Go To page" function in Reader 10
                PageLabel label = PageLabel.Create(doc, PageLabel.Style.e_none, sName, 1);
                doc.SetPageLabel(pageNumber, label);

                Destination dest = Destination.CreateFit(doc.GetPage(pageNumber));

                bk.SetAction(pdftron.PDF.Action.CreateGoto(dest));

                pageNumber++;
            }

            doc.Save(destFilePath, NoSaveOptions);
        }

        public static void MergeDocumentWithAnnotations(string annotations, Stream renditionStream, Stream outputStream)
        {
            using var ptronRegistrator = new PDFTronInitialiser();
            using var renditionPdfDoc = new PDFDoc(renditionStream);

            // Load FDF document- Load annotation
            var annotationsFdfDoc = new pdftron.FDF.FDFDoc(pdftron.FDF.FDFDoc.CreateFromXFDF(annotations));

            // Merge PDF with FDF
            renditionPdfDoc.FDFMerge(annotationsFdfDoc);

            // Refresh annotation appearances
            // Note: Changes to Annotation properties do not take effect until you call FDFDoc.RefreshAnnotAppearances().
            renditionPdfDoc.RefreshAnnotAppearances();

            // The output is saved linearized, with unused objects removed, for streaming to the
            // web viewer.
            renditionPdfDoc.Save(outputStream, SDFDoc.SaveOptions.e_remove_unused | SDFDoc.SaveOptions.e_linearized | SDFDoc.SaveOptions.e_compatibility);
        }

        private static void AddPackage(PDFDoc doc, string file)
        {
            // The full file path is used as the embedded-file key, so adding the same path twice
            // keeps only one entry.
            NameTree efiles = NameTree.Create(doc, "EmbeddedFiles");

            // Passing true embeds the file's bytes in the portfolio instead of referring to the
            // external path.
            FileSpec fileSpec = FileSpec.Create(doc, file, true);

            byte[] name = Encoding.UTF8.GetBytes(file);

            efiles.Put(name, fileSpec.GetSDFObj());
        }

        public static void CreatePdfPortfolio(IEnumerable<string> packages, string outputPath)
        {
            using var ptronRegistrator = new PDFTronInitialiser();
            using var doc = new PDFDoc();

            // Portable collection must have at least one Page.
            Page pg = doc.PageCreate();
            doc.PagePushBack(pg);

            // Set Collection entry in Catalog. This is what trigers a display
            // of a document as a portable collection rather than a regular pdf.
            // We can add optional Collection dictionary entries to customize
            // the initial view and navigation bars of the portable collection.
            Obj collection = doc.GetRoot().FindObj("Collection");
            if (collection == null)
                collection = doc.GetRoot().PutDict("Collection");

            byte[] v = Encoding.ASCII.GetBytes("0");
            // "D" represents an optional name of the field in the schema dictionary
            collection.PutString("D", v);

            foreach (string package in packages)
            {
                AddPackage(doc, package);
            }

            doc.Save(outputPath, SDFDoc.SaveOptions.e_linearized);
        }

        public static void MergePdfDocuments(IEnumerable<string> sourcePdfs, string outputPath)
        {
            using var ptronRegistrator = new PDFTronInitialiser();
            using var doc = new PDFDoc();

            // Each document is inserted before page 1, so the sources are walked in reverse to
            // leave the output in the given order.
            foreach (string inDoc in sourcePdfs.Reverse())
            {
                using var in_doc = new PDFDoc(inDoc);
                int n = in_doc.GetPageCount();
                doc.InsertPages(1, in_doc, 1, n, PDFDoc.InsertFlag.e_none);
            }

            doc.Save(outputPath, SDFDoc.SaveOptions.e_linearized);
        }
    }
}
