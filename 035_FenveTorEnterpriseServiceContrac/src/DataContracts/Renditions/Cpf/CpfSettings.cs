/*
 * A settings type with no data members of its own, tied by its RenderingModule attribute to the
 * Cpf engine kind; its constructor and deserialization callback share an empty initializer where
 * defaults would belong.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Cpf
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    [RenderingModule(RenderingEngineKind.Cpf)]
    public class CpfSettings : RenderingModuleSettings
    {
        public CpfSettings()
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
