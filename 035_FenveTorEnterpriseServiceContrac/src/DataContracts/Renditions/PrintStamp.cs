/*
 * Holds settings for a dynamic print stamp written into a PDF field. The constructor and the
 * deserializing callback share OnDeserializing, which fills in the field name, font and position
 * defaults and sets Mode to DynamicPrintStamp. It also builds a fresh Validator whose Validate
 * handler adds a rule about an empty PdfFieldName. ApplyPropertyName and ApplyPropertyValue are
 * linked, because clearing the name also clears the value.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class PrintStamp : PostRenderingModuleSettings
    {

        public PrintStamp()
        {
            OnDeserializing();
        }



        #region Properties: Field

        [DataMember]
        public string PdfFieldName
        {
            get;
            set;
        }



        private string _applyPropertyName;

        [DataMember]
        public string ApplyPropertyName
        {
            get
            {
                return _applyPropertyName;
            }
            set
            {
                _applyPropertyName = value;

                // Data contract members without an explicit order are read alphabetically, so
                // ApplyPropertyName is set before ApplyPropertyValue and a transmitted value
                // survives. Setting the name to null or empty in code afterwards discards the
                // stored value, and setting a value never restores a name.
                if (String.IsNullOrEmpty(_applyPropertyName))
                {
                    _applyPropertyValue = null;
                }
            }
        }



        private string _applyPropertyValue;

        [DataMember]
        public string ApplyPropertyValue
        {
            get
            {
                return _applyPropertyValue;
            }
            set
            {
                _applyPropertyValue = value;
            }
        }

        #endregion

        #region Properties: Content

        [DataMember]
        public string FontName
        {
            get;
            set;
        }



        /// <summary>
        /// Kept as a string, with a default of "20".
        /// </summary>
        [DataMember]
        public string FontSize
        {
            get;
            set;
        }



        [DataMember]
        public WatermarkFontStyle FontStyle
        {
            get;
            set;
        }



        [DataMember]
        public string JsFile
        {
            get;
            set;
        }

        #endregion

        #region Properties: Layout

        [DataMember]
        public WatermarkPosition Position
        {
            get;
            set;
        }

        #endregion



        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            PdfFieldName = "PrintStamp";

            FontName    = "Times-Roman";
            FontStyle   = WatermarkFontStyle.Normal;
            FontSize    = "20";

            Position    = WatermarkPosition.UpperLeft;

            Mode        = PostRenderKind.DynamicPrintStamp;
            Validator   = new Validation();
            // The lambda captures this instance and reads PdfFieldName when Validate fires, not
            // when the handler is attached. The rule therefore sees the field name as it is at
            // validation time, including a value deserialized after this callback ran.
            Validator.Validate += (sender, args) =>
            {
                args.AddRule("InvalidPdfFieldName", "Invalid PDF file name", String.IsNullOrEmpty(PdfFieldName));
            };
        }


        #region Output

        /// <summary>
        /// Displays the script file for this instance.
        /// </summary>
        /// <returns>A System.String containing the script file for this instance.</returns>
        public override string ToString()
        {
            // Returns JsFile, or an empty string when JsFile is null, because String.Format prints
            // null arguments as empty.
            return String.Format("{0}", JsFile);
        }



        /// <summary>
        /// Excluded from XML serialization and not a data member, so it is never transmitted. Each
        /// constructed or deserialized instance gets its Validator only from OnDeserializing.
        /// </summary>
        [XmlIgnore]
        public Validation Validator
        {
            get;
            private set;
        }

        #endregion

    }

}
