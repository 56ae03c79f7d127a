/*
 * Marks a MicroStation rendering engine's capability data and adds no members to the inherited
 * ones. Its constructor and [OnDeserializing] callback route to an initializer with an empty body,
 * so it follows the same pattern as the other capability types while setting nothing.
 */
using System;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.MicroStation
{
    /// <summary>
    ///     Classe MicroStationCapability
    /// </summary>
    [Serializable]
    [DataContract(Namespace = Namespace.Name)]
    public sealed class MicroStationCapability : RenderingEngineCapability
    {
        public MicroStationCapability()
        {
            OnDeserializing();
        }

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
        }
    }
}
