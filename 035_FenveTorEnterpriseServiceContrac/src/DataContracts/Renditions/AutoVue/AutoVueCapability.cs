/*
 * Carries the AutoVue part of a rendering engine's capability data, which is the kind of
 * application behind it. The constructor and the [OnDeserializing] callback share one initializer,
 * so new and deserialized objects start alike.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.AutoVue
{
    /// <summary>
    ///     Classe AutoVueCapability
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    public sealed class AutoVueCapability : RenderingEngineCapability
    {
        public AutoVueCapability()
        {
            OnDeserializing();
        }

        /// <summary>
        ///     ApplicationType
        /// </summary>
        [DataMember]
        public AutoVueKind ApplicationType { get; set; }

        /// <summary>
        ///     OnDeserializing
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            // DataContractSerializer does not run constructors, so this callback is where
            // ApplicationType gets Undefined before any stored value is read over it.
            OnDeserializing();
        }

        /// <summary>
        ///     OnDeserializing
        /// </summary>
        private void OnDeserializing()
        {
            ApplicationType = AutoVueKind.Undefined;
        }
    }
}
