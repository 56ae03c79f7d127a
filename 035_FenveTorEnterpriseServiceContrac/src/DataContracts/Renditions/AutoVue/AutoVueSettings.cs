/*
 * Holds the AutoVue conversion options that a rendering job carries: output format and extension,
 * size and scale, page range, pen thickness, paper, and title-block flags. One private initializer
 * sets the defaults and creates a Validation object. The constructor calls it directly, and the
 * [OnDeserializing] callback calls it before the serializer reads stored members, so a member
 * missing from a payload keeps its default. Validator is not a data member and XML serialization
 * ignores it, so each data-contract read gets a new one from the initializer.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVue
{
    /// <summary>
    ///     Classe AutoVueSettings
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    [RenderingModule(RenderingEngineKind.AutoVue)]
    public class AutoVueSettings : RenderingModuleSettings
    {
        /// <summary>
        /// Starting size of 640 by 480, which the initializer assigns to Size.
        /// </summary>
        private static readonly Size DefaultSize = new Size(640, 480);

        public AutoVueSettings()
        {
            OnDeserializing();
        }

        /// <summary>
        ///     OutputFileExtension
        /// </summary>
        [DataMember]
        public string OutputFileExtension { get; set; }

        /// <remarks />
        [DataMember]
        public AutoVueConversionFormat RenderFormat { get; set; }

        /// <summary>
        ///     Size
        /// </summary>
        [DataMember]
        public Size Size { get; set; }

        /// <summary>
        ///     Scale
        /// </summary>
        [DataMember]
        public int Scale { get; set; }

        /// <summary>
        ///     Scaled
        /// </summary>
        [DataMember]
        public bool Scaled { get; set; }

        /// <summary>
        ///     ColorDepth
        /// </summary>
        [DataMember]
        public ColorDepthKind ColorDepth { get; set; }

        /// <summary>
        ///     SubFormat
        /// </summary>
        [DataMember]
        public ConversionSubFormat RenderSubFormat { get; set; }

        /// <summary>
        ///     AllPages
        /// </summary>
        [DataMember]
        public PageRange RenderPageRange { get; set; }

        /// <summary>
        ///     FromPage
        /// </summary>
        [DataMember]
        public int PagesFrom { get; set; }

        /// <summary>
        ///     ToPage
        /// </summary>
        [DataMember]
        public int PagesTo { get; set; }

        /// <summary>
        ///     PenThincknessUnits
        /// </summary>
        [DataMember]
        public int PenThincknessUnits { get; set; }

        /// <summary>
        ///     PenThicknessFileName
        /// </summary>
        [DataMember]
        public string PenThicknessFileName { get; set; }

        /// <summary>
        ///     ForceToBlack
        /// </summary>
        [DataMember]
        public bool ForceToBlack { get; set; }

        /// <summary>
        ///     PaperSize
        /// </summary>
        /// <remarks />
        [DataMember]
        public string PaperSize { get; set; }

        /// <remarks />
        [DataMember]
        public PageOrientation PaperOrientation { get; set; }

        /// <summary>
        ///     EnableJobSettings
        /// </summary>
        [DataMember]
        public bool UseJobSettings { get; set; }

        /// <summary>
        ///     UpdateTitleblocks
        /// </summary>
        [DataMember]
        public bool UpdateTitleblocks { get; set; }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Stored values are read after this returns and overwrite the defaults; only members
            // absent from the payload keep them.
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            // The defaults describe a PDF output: Pdf format with ".pdf", all pages with PagesFrom
            // and PagesTo at 1, and scale 100. Scaled, ForceToBlack, ColorDepth and
            // RenderSubFormat are not set here, so they keep false or the enum value 0.
            Size = DefaultSize;
            RenderFormat = AutoVueConversionFormat.Pdf;
            OutputFileExtension = ".pdf";
            RenderPageRange = PageRange.All;
            PagesFrom = 1;
            PagesTo = 1;
            PenThicknessFileName = "default.c2t";
            PenThincknessUnits = 0;
            PaperSize = "A4";
            PaperOrientation = PageOrientation.Portrait;
            UseJobSettings = true;
            Scale = 100;
            UpdateTitleblocks = false;

            // A new Validation is made on every call, so handlers hooked to an earlier one are not
            // on the object that comes out of deserialization.
            Validator = new Validation();
            // Each time Validate is raised, this handler adds one rule named "EnableDefaultPaper"
            // with a message key and false; it reads no property of the settings.
            Validator.Validate += (sender, args) =>
            {
                // DefaultPaperSize Validation
                // JobSettings form EnableDefaultPaper property
                args.AddRule("EnableDefaultPaper", "Properties.Resources.AutoVueSettings_EnableDefaultPaper", false);
            };
        }

        [XmlIgnore]
        public Validation Validator { get; private set; }
    }
}
