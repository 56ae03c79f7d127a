/*
 * Describes one file type as an extension plus a description, for both data contract and binary
 * serialization. The constructors and the deserializing callback all call the parameterless
 * OnDeserializing, which sets nothing. A parameterless instance therefore has null Extension and
 * Description, and so does a deserialized one whose payload omits them.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions
{
    [Serializable]
    [DataContract(Name = "FileTypeDefinition", Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class FileTypeDefinition
    {
        public FileTypeDefinition()
        {
            OnDeserializing();
        }

        public FileTypeDefinition(string extension, string description)
        {
            //Arguments
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            // An empty extension passes the check above, but an empty description is rejected here
            // as well, and that case is still reported as ArgumentNullException.
            if (String.IsNullOrEmpty(description))
            {
                throw new ArgumentNullException("description");
            }

            //OnDeserializing
            OnDeserializing();

            Extension   = extension;
            Description = description;
        }



        [DataMember]
        public string Extension
        {
            get;
            set;
        }



        [DataMember]
        public string Description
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
        }

        #endregion

    }

}
