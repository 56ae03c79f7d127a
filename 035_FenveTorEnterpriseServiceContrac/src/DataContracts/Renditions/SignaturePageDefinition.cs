/*
 * Post-render definition that wraps a single settings object in Page. Both construction and
 * deserialization set Name to "Signature" and create an enabled SignaturePage. A payload that
 * omits Page still leaves a ready page, while a payload that includes Page replaces it.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class SignaturePageDefinition : PostRenderDefinition
    {

        public SignaturePageDefinition()
        {
            OnDeserializing();
        }



        [DataMember]
        public PostRenderingModuleSettings Page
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
            Name = "Signature";

            Page = new SignaturePage();
            Page.Enabled = true;
        }

        #endregion

    }

}
