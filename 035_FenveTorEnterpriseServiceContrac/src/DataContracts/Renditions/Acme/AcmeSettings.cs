/*
 * Serializable settings for the engine kind named in its RenderingModule attribute, covering page
 * size and orientation, pen table, fonts and output options. One initializer sets every member;
 * the constructor calls it for new objects. The OnDeserializing callback calls it before the
 * serializer reads members, because the data contract serializer skips the constructor. A member
 * absent from stored data therefore keeps the value set here.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Acme
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.Acme)]
    public sealed class AcmeSettings : RenderingModuleSettings
    {
        public AcmeSettings()
        {
            OnDeserializing();
        }

        [DataMember]
        public string ApplicationLocation { get; set; }

        [DataMember]
        public string PenTableName { get; set; }

        [DataMember]
        public string CustomLayout { get; set; }

        [DataMember]
        public int Orientation { get; set; }

        [DataMember]
        public int PageSizeType { get; set; }

        [DataMember]
        public int PageHeight { get; set; }

        [DataMember]
        public int PageWidth { get; set; }

        [DataMember]
        public int Layout { get; set; }

        [DataMember]
        public int Color { get; set; }

        [DataMember]
        public int LineWeightInt { get; set; }

        [DataMember]
        public bool LayoutPageSize { get; set; }

        [DataMember]
        public bool AutoZoom { get; set; }

        [DataMember]
        public bool UsePenTable { get; set; }

        [DataMember]
        public bool CreateReport { get; set; }

        [DataMember]
        public bool UseJobSettings { get; set; }

        [DataMember]
        public bool PageFormatCustom { get; set; }

        [DataMember]
        public string PageFormatName { get; set; }

        [DataMember]
        public string FontSearchPath { get; set; }

        [DataMember]
        public bool UpdateTitleblocks { get; set; }

        [DataMember]
        public bool UseFontSubstitution { get; set; }

        [DataMember]
        public bool TtfFontsOnly { get; set; }

        [DataMember]
        public string BigFontName { get; set; }

        [DataMember]
        public string SmallFontName { get; set; }

        [DataMember]
        public string TtfFontName { get; set; }

        [DataMember]
        public bool SupportLayerPdf { get; set; }

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// Assigns every data member, so none is left null by chance; a member added to the class
        /// but not here comes back as its type default after deserialization.
        /// </summary>
        void OnDeserializing()
        {
            ApplicationLocation = "";
            UseJobSettings = false;
            // The string "-1", not an empty string; CustomSettings starts its CustomLayout as an
            // empty string instead.
            CustomLayout = "-1";
            Orientation = 0;
            Layout = 0;
            Color = 2;
            LineWeightInt = 0;
            LayoutPageSize = true;
            AutoZoom = true;
            UsePenTable = false;
            CreateReport = false;
            // Page size type 1, with a height of 297 and a width of 420, so the default width is
            // greater than the height.
            PageSizeType = 1;
            PageHeight = 297;
            PageWidth = 420;
            PenTableName = "";
            PageFormatName = "";
            PageFormatCustom = false;
            FontSearchPath = "";
            UpdateTitleblocks = false;
            UseFontSubstitution = false;
            TtfFontsOnly = false;
            BigFontName = "";
            SmallFontName = "";
            TtfFontName = "";
            SupportLayerPdf = false;
        }

    }

}
