/*
 * Holds the rendering options for the Aspose engine, grouped by source family: Word-style
 * documents (Doc), spreadsheets (Xls), presentations (PP), Visio, and images (Img). The class is a
 * data contract, so its values travel between service and client. The constructor and the
 * deserialization callback share one method that sets every option to its default, so a new
 * instance and a deserialized one start from the same values.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Aspose
{
    [Serializable]
    [DataContractAttribute(Namespace = "http://fenvetor.com/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.Aspose)]
    public class AsposeSettings : RenderingModuleSettings
    {
        /// <summary>
        /// The constructor reuses the deserialization callback so that defaults are kept in one
        /// place. An empty StreamingContext is enough because the callback never reads its
        /// argument.
        /// </summary>
        public AsposeSettings()
        {
            OnDeserializing(new StreamingContext());
        }

        [DataMemberAttribute]
        public bool DocUpdateTitleblocks { get; set; }

        [DataMemberAttribute]
        public bool DocSkipTableUpdate { get; set; }

        [DataMemberAttribute]
        public bool DocUseJobSettings { get; set; }

        [DataMemberAttribute]
        public bool DocUseOriginal { get; set; }

        /// <summary>
        /// Paper sizes are free strings, and each family's paper size defaults to "A4".
        /// </summary>
        [DataMemberAttribute]
        public string DocPaperSize { get; set; }

        [DataMemberAttribute]
        public int DocOrientation { get; set; }

        [DataMemberAttribute]
        public bool XlsUpdateTitleblocks { get; set; }

        [DataMemberAttribute]
        public bool XlsUseJobSettings { get; set; }

        [DataMemberAttribute]
        public bool XlsUseOriginal { get; set; }

        [DataMemberAttribute]
        public string XlsPaperSize { get; set; }

        [DataMemberAttribute]
        public int XlsOrientation { get; set; }

        [DataMemberAttribute]
        public bool PPUpdateTitleblocks { get; set; }

        [DataMemberAttribute]
        public bool PPUseJobSettings { get; set; }

        [DataMemberAttribute]
        public bool PPUseOriginal { get; set; }

        [DataMemberAttribute]
        public string PPPaperSize { get; set; }

        [DataMemberAttribute]
        public int PPOrientation { get; set; }

        [DataMemberAttribute]
        public bool VisioUpdateTitleblocks { get; set; }

        [DataMemberAttribute]
        public bool XlsMultiPagePerSheet { get; set; }

        [DataMemberAttribute]
        public bool ImgUseJobSettings { get; set; }

        [DataMemberAttribute]
        public string ImgPaperSize { get; set; }

        [DataMemberAttribute]
        public int ImgOrientation { get; set; }

        /// <summary>
        /// DataContractSerializer builds objects without running constructors. This callback runs
        /// before member values are read, so any member missing from the incoming data keeps the
        /// default set here instead of false, 0 or null.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            DocUpdateTitleblocks = false;
            DocUseJobSettings = false;
            // Doc, Xls and PP all follow the same default pattern: use the original is true, while
            // title block update and job settings are false.
            DocUseOriginal = true;
            DocPaperSize = "A4";
            DocOrientation = 0;
            DocSkipTableUpdate = false;
            XlsUpdateTitleblocks = false;
            XlsUseJobSettings = false;
            XlsUseOriginal = true;
            XlsPaperSize = "A4";
            XlsOrientation = 0;
            PPUpdateTitleblocks = false;
            PPUseJobSettings = false;
            PPUseOriginal = true;
            PPPaperSize = "A4";
            PPOrientation = 0;
            VisioUpdateTitleblocks = false;
            XlsMultiPagePerSheet = false;
            // The Img family has only job settings, paper size and orientation, with no option to
            // use the original or update title blocks.
            ImgUseJobSettings = false;
            ImgPaperSize = "A4";
            ImgOrientation = 0;
            OnDeserializing();
        }

        private void OnDeserializing()
        {
        }
    }
}
