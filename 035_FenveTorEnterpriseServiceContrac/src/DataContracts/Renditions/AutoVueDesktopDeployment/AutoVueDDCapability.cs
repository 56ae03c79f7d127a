/*
 * A capability record with one data member, ApplicationType, which a shared initializer resets
 * both on construction and before deserialization fills members.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVueDesktopDeployment
{
    [Serializable]
    [DataContract(Namespace = "http://contracts.example/enterpriseservices")]
    public sealed class AutoVueDDCapability : RenderingEngineCapability
    {

        public AutoVueDDCapability()
        {
            OnDeserializing();
        }

        [DataMember]
        public AutoVueDDKind ApplicationType { get; set; }

        [OnDeserializing]
        // ReSharper disable once UnusedParameter.Local
        void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        /// Set explicitly, so a payload that lacks this member reads Undefined.
        /// </summary>
        void OnDeserializing()
        {
            ApplicationType = AutoVueDDKind.Undefined;
        }

    }
}
