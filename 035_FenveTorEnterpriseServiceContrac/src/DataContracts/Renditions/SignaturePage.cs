/*
 * Holds settings for a signature page post-render step: a template file, page size, page
 * orientation and an append-to-end flag. Construction and deserialization share OnDeserializing,
 * which sets A4 and Unknown orientation as defaults and sets Mode to SignaturePage. It also
 * creates a Validator without attaching any handler. An empty ApplyPropertyName clears
 * ApplyPropertyValue.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class SignaturePage : PostRenderingModuleSettings
    {

        public SignaturePage()
        {
            OnDeserializing();
        }



        #region Properties: Field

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

                // ApplyPropertyName sorts before ApplyPropertyValue in data contract order, so
                // deserialization sets the name first and a transmitted value is kept. Setting an
                // empty name later in code discards the value.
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
        public string TemplateFile
        {
            get;
            set;
        }

        #endregion

        #region Properties: Layout

        [DataMember]
        public string PageSize
        {
            get;
            set;
        }

        [DataMember]
        public PageOrientation PageOrientation
        {
            get;
            set;
        }



        [DataMember]
        public bool AppendToEnd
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
            PageSize        = "A4";
            PageOrientation = PageOrientation.Unknown;

            Mode            = PostRenderKind.SignaturePage;
            Validator       = new Validation();
        }


        #region Output

        /// <summary>
        /// Displays the template file for this instance.
        /// </summary>
        /// <returns>A System.String containing the template file for this instance.</returns>
        public override string ToString()
        {
            // Returns TemplateFile, or an empty string when it is null.
            return String.Format("{0}", TemplateFile);
        }



        /// <summary>
        /// Never serialized, so a fresh Validation is created in OnDeserializing for every
        /// constructed or deserialized instance.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Validation Validator
        {
            get;
            private set;
        }

        #endregion

    }

}
