/*
 * Capability record with no data members of its own; construction and the deserialization callback
 * both route through one empty initializer, which is the place for future defaults.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Forge
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    public sealed class ForgeCapability : RenderingEngineCapability
    {
        public ForgeCapability()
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
