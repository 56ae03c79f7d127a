/*
 * Page layout options for the engine kind named in its RenderingModule attribute: paper format,
 * orientation, scaling, horizontal and vertical alignment, image colour, and a flag for job
 * globals. Every member is an enum or a bool, set by one shared initializer that the constructor
 * calls and that the deserialization callback calls before members are read.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.PdfImage
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.PdfImage)]
    public class PdfImageSettings : RenderingModuleSettings
    {
        public PdfImageSettings()
        {
            OnDeserializing();
        }

        [DataMember]
        public PdfImageRenderPaperFormat PageFormat { get; set; }

        [DataMember]
        public PdfImageRenderOrientation PageOrientation { get; set; }

        [DataMember]
        public PdfImageRenderScaling OnPageScaling { get; set; }

        [DataMember]
        public PdfImageRenderHorizontalAlignment HorisontalAlignment { get; set; }

        [DataMember]
        public PdfImageRenderVerticalAlignment VerticalAlignment { get; set; }

        [DataMember]
        public PdfImageRenderImageColor ImageColor { get; set; }

        [DataMember]
        public bool UseJobGlobals { get; set; }

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// Defaults are ISO_A4, Portrait, BestFit, Center on both axes, TrueColor and UseJobGlobals
        /// false; stored data overrides only the members it contains.
        /// </summary>
        void OnDeserializing()
        {
            PageFormat = PdfImageRenderPaperFormat.ISO_A4;
            PageOrientation = PdfImageRenderOrientation.Portrait;
            OnPageScaling = PdfImageRenderScaling.BestFit;
            HorisontalAlignment = PdfImageRenderHorizontalAlignment.Center;
            VerticalAlignment = PdfImageRenderVerticalAlignment.Center;
            ImageColor = PdfImageRenderImageColor.TrueColor;
            UseJobGlobals = false;
        }

    }
}
