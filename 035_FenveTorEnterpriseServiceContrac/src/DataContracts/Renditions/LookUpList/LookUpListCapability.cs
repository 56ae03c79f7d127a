/*
 * A capability record with no data members; its constructor and its deserialization callback share
 * one empty initializer, so defaults added there would reach both new and deserialized objects.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.LookUpList
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    public sealed class LookUpListCapability : RenderingEngineCapability
    {

        public LookUpListCapability()
        {
            OnDeserializing();
        }

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        void OnDeserializing()
        {
        }

    }
}
