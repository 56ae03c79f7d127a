/*
 * Adds the list of resolutions an Inventor engine reports to the inherited capability data. The
 * constructor and the [OnDeserializing] callback share one initializer that sets an empty list.
 * Resolutions is therefore non-null before stored members are read, and stays so when a payload
 * omits it.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Inventor
{
    /// <summary>
    ///     Classe InventorCapability
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    public sealed class InventorCapability : RenderingEngineCapability
    {
        public InventorCapability()
        {
            OnDeserializing();
        }

        /// <summary>
        ///     Resolutions
        /// </summary>
        [DataMember]
        public Collection<string> Resolutions { get; set; }

        /// <summary>
        ///     OnDeserializing
        /// </summary>
        /// <param name="context"></param>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        /// <summary>
        ///     OnDeserializing
        /// </summary>
        private void OnDeserializing()
        {
            // Each call makes its own empty list, so no two instances share one.
            Resolutions = new Collection<string>();
        }
    }
}
