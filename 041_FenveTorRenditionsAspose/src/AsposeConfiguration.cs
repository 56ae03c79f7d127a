/*
 * Holds the settings for an Aspose-based rendition module and describes what that module can
 * convert. An instance wraps one settings object given at construction and hands it to the shared
 * module base as its Settings. The static capability method needs no instance: it builds input
 * file types grouped by family, a single PDF output type and the page size names from the shared
 * rendition helper. Validation always passes, and no licensing product code is given.
 */
using System;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Aspose;
using FenveTor.Publisher.Configurations;
using FenveTor.Publisher.Renditions;
using ModuleSettings = FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.ModuleSettings;

namespace FenveTor.Renditions.Aspose
{
    /// <summary>
    /// Sealed and internal, so only this assembly creates it, and the base class's abstract members
    /// are filled in here.
    /// </summary>
    internal sealed class AsposeConfiguration : ModuleConfigurationBase
    {
        public AsposeConfiguration(AsposeSettings settings)
        {
            // Rejecting null here means AsposeSettings and Settings can never return null later.
            if (settings == null) throw new ArgumentNullException("settings");
            AsposeSettings = settings;
        }

        /// <summary>
        /// Get-only, so it is set once by the constructor and stays the same object for the
        /// instance's lifetime.
        /// </summary>
        public AsposeSettings AsposeSettings { get; }

        /// <summary>
        /// Builds a new capability object on each call, so a caller that changes the returned lists
        /// does not affect later calls. Extensions are written lowercase and without a leading dot.
        /// </summary>
        public static AsposeCapability GetModuleCapabilities()
        {
            var capabilities = new AsposeCapability();
            var officeFiles = new FileTypeDefinitionGroup("Microsoft Office Files");
            capabilities.InputFileTypes.Add(officeFiles);
            // Several extensions share one description, as doc and docx do here, so the
            // description alone does not tell formats apart.
            officeFiles.Items.Add(new FileTypeDefinition("doc", "Microsoft Word document"));
            officeFiles.Items.Add(new FileTypeDefinition("docm", "Microsoft Word Macro-Enabled document"));
            officeFiles.Items.Add(new FileTypeDefinition("docx", "Microsoft Word document"));
            officeFiles.Items.Add(new FileTypeDefinition("htm", "HyperText Markup Language format"));
            officeFiles.Items.Add(new FileTypeDefinition("html", "HyperText Markup Language format"));
            officeFiles.Items.Add(new FileTypeDefinition("ppt", "Microsoft PowerPoint Presentation document"));
            officeFiles.Items.Add(new FileTypeDefinition("pptm", "Microsoft PowerPoint Presentation document"));
            officeFiles.Items.Add(new FileTypeDefinition("pptx", "Microsoft PowerPoint Presentation document"));
            officeFiles.Items.Add(new FileTypeDefinition("xls", "Microsoft Excel workbook"));
            officeFiles.Items.Add(new FileTypeDefinition("xlsm", "Microsoft Excel Macro-Enabled workbook"));
            officeFiles.Items.Add(new FileTypeDefinition("xlsx", "Microsoft Excel workbook"));

            // Visio, email and image formats each get their own named group, so a caller listing
            // inputs can show them by family.
            var visioFiles = new FileTypeDefinitionGroup("Microsoft Visio Files");
            capabilities.InputFileTypes.Add(visioFiles);
            visioFiles.Items.Add(new FileTypeDefinition("vsd", "Microsoft Visio diagram"));
            visioFiles.Items.Add(new FileTypeDefinition("vsdm", "Microsoft Visio diagram"));
            visioFiles.Items.Add(new FileTypeDefinition("vsdx", "Microsoft Visio diagram"));

            var emailfile = new FileTypeDefinitionGroup("Email Files");
            capabilities.InputFileTypes.Add(emailfile);
            emailfile.Items.Add(new FileTypeDefinition("eml", "Microsoft Outlook email messages"));
            emailfile.Items.Add(new FileTypeDefinition("msg", "Microsoft Outlook and Exchange email messages"));

            var imagefile = new FileTypeDefinitionGroup("Image Files");
            capabilities.InputFileTypes.Add(imagefile);
            imagefile.Items.Add(new FileTypeDefinition("apng", "Animated Portable Network Graphics Format"));
            imagefile.Items.Add(new FileTypeDefinition("bmp", "Bitmap Image"));
            imagefile.Items.Add(new FileTypeDefinition("dib", "Device Independent Bitmap Format"));
            imagefile.Items.Add(new FileTypeDefinition("emf", "Enhanced Windows Metafile Format"));
            imagefile.Items.Add(new FileTypeDefinition("gif", "Graphical Interchange Format"));
            imagefile.Items.Add(new FileTypeDefinition("jpeg", "Joint Photographic Experts Group Image Format"));
            imagefile.Items.Add(new FileTypeDefinition("jpg", "Joint Photographic Experts Group Image Format"));
            imagefile.Items.Add(new FileTypeDefinition("png", "Portable Network Graphics Format"));
            imagefile.Items.Add(new FileTypeDefinition("tif", "Tagged Image File Format"));
            imagefile.Items.Add(new FileTypeDefinition("tiff", "Tagged Image File Format"));
            imagefile.Items.Add(new FileTypeDefinition("wmf", "Microsoft Windows Metafile Format"));

            // This second run of formats goes into the same image group, so the caller sees one
            // image list and not two.
            imagefile.Items.Add(new FileTypeDefinition("cdr", "CorelDRAW Image Format"));
            imagefile.Items.Add(new FileTypeDefinition("cmx", "Corel Exchange Image Format"));
            imagefile.Items.Add(new FileTypeDefinition("dicom", "Digital Imaging and Communications in Medicine"));
            imagefile.Items.Add(new FileTypeDefinition("djv", "Graphics File Format for scanned documents"));
            imagefile.Items.Add(new FileTypeDefinition("djvu", "Graphics File Format for scanned documents"));
            imagefile.Items.Add(new FileTypeDefinition("dng", "Digital Camera Image Format"));
            imagefile.Items.Add(new FileTypeDefinition("emz", "Compressed Enhanced Windows MetaFile Format"));
            imagefile.Items.Add(new FileTypeDefinition("eps", "Encapsulated PostScript Format"));
            imagefile.Items.Add(new FileTypeDefinition("jp2", "Joint Photographic Experts Group Image 2000 Format"));
            imagefile.Items.Add(new FileTypeDefinition("odg", "Apache OpenOffice’s Draw Format"));
            imagefile.Items.Add(new FileTypeDefinition("otg", "OpenDocument Graphic Format"));
            imagefile.Items.Add(new FileTypeDefinition("svg", "Scalar Vector Graphics Format"));
            imagefile.Items.Add(new FileTypeDefinition("svgz", "Compressed Scalar Vector Graphics Format"));
            imagefile.Items.Add(new FileTypeDefinition("tga", "Truevision TGA (TARGA) Format"));
            imagefile.Items.Add(new FileTypeDefinition("webp", "Modern Raster Web Image Format"));
            imagefile.Items.Add(new FileTypeDefinition("wmz", "Compressed Windows MetaFile Format"));

            // The output group is built without a name, unlike the input groups, and it holds only
            // one entry, so PDF is the only output type this module declares.
            var fileTypegroup = new FileTypeDefinitionGroup();
            capabilities.OutputFileTypes.Add(fileTypegroup);
            fileTypegroup.Items.Add(new FileTypeDefinition("pdf", "Portable Document Format"));

            // Page size names come from the shared rendition helper rather than a list kept here,
            // and the argument passed is null.
            capabilities.PageMediaSizeNames = RenditionUtil.GetPaperSizesNames(null);
            return capabilities;
        }

        /// <summary>
        /// Always true, whatever the wrapped settings hold, so this configuration never reports
        /// itself as invalid.
        /// </summary>
        public override bool Valid => true;

        /// <summary>
        /// Empty, which matches Valid always being true: there is never a failure to explain.
        /// </summary>
        public override string ValidationMessage => string.Empty;

        /// <summary>
        /// An empty code means this configuration names no licensing product.
        /// </summary>
        public override string LicensingProductCode => string.Empty;
        /// <summary>
        /// Returns the same object as AsposeSettings under the base settings type, so the shared
        /// publishing code reads the module's settings without knowing its concrete type.
        /// </summary>
        public override ModuleSettings Settings => AsposeSettings;
    }

}
