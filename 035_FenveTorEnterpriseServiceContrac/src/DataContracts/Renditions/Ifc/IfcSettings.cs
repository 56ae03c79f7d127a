/*
 * Settings tagged with the Ifc engine kind and holding no members of its own; the constructor and
 * the OnDeserializing callback call the same empty initializer, where defaults would belong.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Ifc
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.Ifc)]
    public class IfcSettings : RenderingModuleSettings
    {
        public IfcSettings()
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
