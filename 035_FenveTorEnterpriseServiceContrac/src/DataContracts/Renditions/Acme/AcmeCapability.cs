/*
 * A serializable capability record with one string, ApplicationLocation, which construction and
 * deserialization both reset through the same initializer.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Acme
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    public sealed class AcmeCapability : RenderingEngineCapability
    {
        public AcmeCapability()
        {
            OnDeserializing();
        }

        [DataMember]
        public string ApplicationLocation { get; set; }

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// Empty rather than null, so a payload without this member still yields a non-null string.
        /// </summary>
        void OnDeserializing()
        {
            ApplicationLocation = "";
        }
    }
}
