/*
 * Holds rendering module settings for the SolidWorks engine, tagged as such through the
 * RenderingModule attribute. Construction and deserialization both run OnDeserializing, which sets
 * the defaults: save as PDF with a .pdf target extension, all sheets exported, landscape
 * orientation, all pages printed, an empty printer name, and sheet and page ranges of 1 to 1.
 * Payload values are applied after these defaults, so a payload only needs the members that
 * differ.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.SolidWorks
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.SolidWorks)]
    public class SolidWorksSettings : RenderingModuleSettings
    {

        public SolidWorksSettings()
        {
            OnDeserializing();
        }



        [DataMember]
        public bool UseJobSettings
        {
            get;
            set;
        }

        [DataMember]
        public SwOutputType OutputType
        {
            get;
            set;
        }

        [DataMember]
        public string TargetExtension
        {
            get;
            set;
        }



        #region Properties: Layout

        [DataMember]
        public SwExportDataSheetsToExport SheetRange
        {
            get;
            set;
        }

        /// <summary>
        /// Neither bound is range-checked here; both default to 1, while the default SheetRange is
        /// ExportAllSheets.
        /// </summary>
        [DataMember]
        public int SheetsFrom
        {
            get;
            set;
        }

        [DataMember]
        public int SheetsTo
        {
            get;
            set;
        }

        [DataMember]
        public bool ExportAs3D
        {
            get;
            set;
        }



        [DataMember]
        public string Printer
        {
            get;
            set;
        }

        [DataMember]
        public SwOrientation Orientation
        {
            get;
            set;
        }



        [DataMember]
        public bool PrintAllPages
        {
            get;
            set;
        }

        /// <summary>
        /// Like the sheet bounds, these accept any int without checks and default to 1, while
        /// PrintAllPages defaults to true.
        /// </summary>
        [DataMember]
        public int PagesFrom
        {
            get;
            set;
        }

        [DataMember]
        public int PagesTo
        {
            get;
            set;
        }

        #endregion

        #region Properties: SW Parameters

        [DataMember]
        public bool UpdateTitleblocks
        {
            get;
            set;
        }

        #endregion

        #region Serialize/Deserialize

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            // Every member of this class except ExportAs3D gets an explicit default here, and
            // ExportAs3D stays false. A deserialized instance therefore starts from the same
            // values as a new one before payload members overwrite them.
            UseJobSettings          = false;
            OutputType              = SwOutputType.SaveAsPDF;
            TargetExtension         = ".pdf";
            SheetRange              = SwExportDataSheetsToExport.ExportAllSheets;
            SheetsFrom              = 1;
            SheetsTo                = 1;
            // Starts as an empty string, not null.
            Printer                 = "";
            Orientation             = SwOrientation.Landscape;
            PrintAllPages           = true;
            PagesFrom               = 1;
            PagesTo                 = 1;
            UpdateTitleblocks       = false;
        }

        #endregion

    }

}
