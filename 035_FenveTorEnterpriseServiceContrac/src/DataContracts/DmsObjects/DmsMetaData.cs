/*
 * Pairs a metadata attribute definition with a value of any type, exposing the attribute's name
 * through the definition and rendering the pair as name=value text.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class DmsMetaData
    {
        public DmsMetaData()
        {
            OnDeserializing();
        }

        /// <summary>
        /// Rejects a null definition so that Name can read through MetaData without a null check.
        /// </summary>
        public DmsMetaData(DmsMetaDataDefinition metadata, object value)
        {
            if (metadata == null)
            {
                throw new ArgumentNullException("metadata");
            }
            this.MetaData = metadata;
            this.Value = value;
        }

        /// <summary>
        /// Builds a fresh definition holding only the name; its other fields keep the definition's
        /// defaults.
        /// </summary>
        public DmsMetaData(string name, object value)
        {
            this.MetaData = new DmsMetaDataDefinition() { Name = name };
            this.Value = value;
        }

        /// <summary>
        /// The DMS MetaData Attribute Definition
        /// </summary>
        [DataMember]
        public DmsMetaDataDefinition MetaData { get; private set; }

        /// <summary>
        /// The name
        /// </summary>
        public string Name { get { return this.MetaData.Name; } }

        /// <summary>
        /// The value
        /// </summary>
        [DataMember]
        public object Value { get; set; }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns>The name=value representation.</returns>
        public override string ToString()
        {
            // An empty or null name prints as "?" and a null value as nothing, so "Title" with 5
            // gives "Title=5" and no name with a null value gives "?=".
            return string.Format("{0}={1}", !string.IsNullOrEmpty(this.Name) ? this.Name : "?", this.Value);
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.OnDeserializing();
        }

        private void OnDeserializing()
        {
            MetaData = new DmsMetaDataDefinition();
        }
    }
}
