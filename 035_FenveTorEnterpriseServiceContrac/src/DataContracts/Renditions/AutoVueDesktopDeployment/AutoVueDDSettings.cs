/*
 * Settings for the engine kind named in its RenderingModule attribute: output extension and
 * format, size and scale, page range, pen thickness, and paper size and orientation. Construction
 * and the deserialization callback share one initializer, which sets the defaults and builds a
 * fresh Validator. The Validator is excluded from XML serialization and has no DataMember, so each
 * deserialized object gets its own.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVueDesktopDeployment
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.AutoVueDesktopDeployment)]
    public class AutoVueDDSettings : RenderingModuleSettings
    {
        public AutoVueDDSettings()
        {
            OnDeserializing();
        }

        [DataMember]
        public string OutputFileExtension { get; set; }

        [DataMember]
        public AutoVueDDConversionFormat RenderFormat { get; set; }

        [DataMember]
        public Size Size { get; set; }

        [DataMember]
        public Int32 Scale { get; set; }

        [DataMember]
        public Boolean Scaled { get; set; }

        [DataMember]
        public ColorDepthKind ColorDepth { get; set; }

        [DataMember]
        public ConversionSubFormatAVDD RenderSubFormat { get; set; }

        [DataMember]
        public PageRange RenderPageRange { get; set; }

        [DataMember]
        public int PagesFrom { get; set; }

        [DataMember]
        public int PagesTo { get; set; }

        [DataMember]
        public int PenThincknessUnits { get; set; }

        [DataMember]
        public string PenThicknessFileName { get; set; }

        [DataMember]
        public Boolean ForceToBlack { get; set; }

        [DataMember]
        public string PaperSize { get; set; }

        [DataMember]
        public PageOrientation PaperOrientation { get; set; }

        [DataMember]
        public Boolean UseJobSettings { get; set; }

        [DataMember]
        public Boolean UpdateTitleblocks { get; set; }

        [XmlIgnore]
        public Validation Validator { get; private set; }

        /// <summary>
        /// One static instance, 640 by 480, assigned as the default Size for every object.
        /// </summary>
        static readonly Size DefaultSize = new Size(640, 480);

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// Scaled, ColorDepth, RenderSubFormat and ForceToBlack are not set here, so they keep
        /// their zero or false values unless stored data supplies them.
        /// </summary>
        void OnDeserializing()
        {
            Size = DefaultSize;
            RenderFormat = AutoVueDDConversionFormat.Pdf;
            OutputFileExtension = ".pdf";
            RenderPageRange = PageRange.All;
            // Both page bounds start at 1, while the range itself starts as All.
            PagesFrom = 1;
            PagesTo = 1;
            PenThicknessFileName = "default.c2t";
            PenThincknessUnits = 0;
            PaperSize = "A4";
            PaperOrientation = PageOrientation.Portrait;
            UseJobSettings = true;
            Scale = 100;
            UpdateTitleblocks = false;

            // Each call builds a new Validation, so its Validate handler is attached once per
            // object. Whenever Validate is raised, the handler adds one rule named
            // EnableDefaultPaper, with a resource key string and false.
            Validator = new Validation();

            Validator.Validate += delegate (object sender, ValidateEventArgs args)
            {
                args.AddRule("EnableDefaultPaper", "Properties.Resources.AutoVueSettings_EnableDefaultPaper", false);
            };
        }

    }
}
