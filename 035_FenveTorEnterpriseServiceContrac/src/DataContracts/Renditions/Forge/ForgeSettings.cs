/*
 * Settings with no members of its own, tagged with the Forge engine kind; its constructor and
 * OnDeserializing callback share an empty initializer, so both paths would pick up any defaults
 * added there.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Forge
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.Forge)]
    public class ForgeSettings : RenderingModuleSettings
    {
        public ForgeSettings()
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
