/*
 * Paper settings for the engine kind in its RenderingModule attribute: a paper size string, an
 * orientation and two flags. The constructor and the deserialization callback share one
 * initializer for the defaults.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfTron
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.PdfTron)]
    public class PdfTronSettings : RenderingModuleSettings
    {
        [DataMember]
        public Boolean UseJobSettings { get; set; }

        [DataMember]
        public Boolean ForceToBlack { get; set; }

        [DataMember]
        public String PaperSize { get; set; }

        [DataMember]
        public PageOrientation PaperOrientation { get; set; }

        public PdfTronSettings()
        {
            OnDeserializing();
        }

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// Sets the paper to "A4" and Portrait, with UseJobSettings true; ForceToBlack is not
        /// assigned, so it stays false unless stored data sets it.
        /// </summary>
        void OnDeserializing()
        {
            PaperSize = "A4";
            PaperOrientation = PageOrientation.Portrait;
            UseJobSettings = true;
        }

    }

}
