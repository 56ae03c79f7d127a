/*
 * Post-render definition named "Watermark" that holds four settings objects: Overlay, ESignature,
 * PrintStamp and PriorRevision. Construction and deserialization both run OnDeserializing, which
 * creates all four and enables only Overlay. Payload members replace these defaults.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class WatermarkDefinition : PostRenderDefinition
    {

        public WatermarkDefinition()
        {
            OnDeserializing();
        }



        [DataMember]
        public Watermark Overlay
        {
            get;
            set;
        }



        [DataMember]
        public Watermark ESignature
        {
            get;
            set;
        }



        [DataMember]
        public PrintStamp PrintStamp
        {
            get;
            set;
        }



        [DataMember]
        public Watermark PriorRevision
        {
            get;
            set;
        }



        #region Serialize/Deserialize

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            Name = "Watermark";

            Overlay = new Watermark();
            Overlay.Enabled = true;

            // These three keep whatever Enabled value a new settings object starts with, because
            // only Overlay is switched on here.
            ESignature  = new Watermark();
            PrintStamp  = new PrintStamp();
            PriorRevision = new Watermark();
        }

        #endregion

    }

}
