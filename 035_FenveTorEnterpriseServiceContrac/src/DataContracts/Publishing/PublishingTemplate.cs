/*
 * Holds template publishing options and sets their defaults in one helper, called both by the
 * constructor and before deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing
{
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    [Serializable]
    public class PublishingTemplate
    {
        public PublishingTemplate()
        {
            OnDeserializing();
        }

        [DataMember]
        public string InputFileExtensions { get; set; }

        [DataMember]
        public bool EnableEmptyFileExtension { get; set; }

        [DataMember]
        public string TemplateFile { get; set; }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // Needed because the data contract serializer skips constructors; payload members then
            // overwrite these defaults.
            OnDeserializing();
        }

        private void OnDeserializing()
        {
            // So an absent member means empty-extension files allowed, no extension list and no
            // template file.
            EnableEmptyFileExtension = true;
            InputFileExtensions = string.Empty;
            TemplateFile = string.Empty;
        }
    }
}
