/*
 * A name and value pair of strings, used as an element of CustomSettings.CustomParameters; both
 * start empty on construction and before deserialization fills members, so neither reads null
 * unless stored data sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Custom
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    public sealed class CustomParameter
    {
        public CustomParameter()
        {
            OnDeserializing();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
            Name = "";
            Value = "";
        }
    }
}
