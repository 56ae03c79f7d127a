/*
 * Capability description for the Office rendering engine with no members of its own. Its inherited
 * collections are created by the RenderingEngineCapability constructor and that class's
 * deserializing callback, while the local OnDeserializing does nothing.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.Office
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class OfficeCapability : RenderingEngineCapability
    {

        public OfficeCapability()
        {
            OnDeserializing();
        }



        #region Serialize/Deserialize

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            OnDeserializing();
        }

        private void OnDeserializing()
        {
        }

        #endregion

    }

}
