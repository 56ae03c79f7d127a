/*
 * Carries viewer options and gives every instance a default hotspot style. Both the constructor
 * and the OnDeserializing hook install that style, so deserialized objects also start with it
 * before stored values are applied.
 */
namespace FenveTor.EnterpriseService.Contracts.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class PdfTronViewerSettings
    {
        public PdfTronViewerSettings()
        {
            OnDeserializing();
        }

        [DataMember]
        public bool EnableXOD { get; set; }

        [DataMember]
        public HotspotsStyles HotspotsStyles { get; set; }

        [DataMember]
        public string BimServerURL { get; set; }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            // Each call builds a new HotspotsStyles object, so instances never share one style
            // object.
            HotspotsStyles = new HotspotsStyles
            {
                Thickness = 0.225,
                Opacity = 0.1,
                Color = "#0000FF",
                HoverColor = "#FF0000"
            };
        }
    }
    /// <summary>
    /// Holds plain style values; the defaults come from PdfTronViewerSettings, not from this class.
    /// </summary>
    [Serializable]
    public class HotspotsStyles
    {
        [DataMember]
        public double Thickness { get; set; }

        [DataMember]
        public double Opacity { get; set; }

        [DataMember]
        public string Color { get; set; }

        [DataMember]
        public string HoverColor { get; set; }
    }
}
