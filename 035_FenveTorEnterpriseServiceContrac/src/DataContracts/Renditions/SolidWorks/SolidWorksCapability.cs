/*
 * Capability description for the SolidWorks rendering engine with no members of its own. Its
 * inherited collections are created by the RenderingEngineCapability constructor and that class's
 * deserializing callback, and its own OnDeserializing does nothing.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Renditions.SolidWorks
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public sealed class SolidWorksCapability : RenderingEngineCapability
    {

        public SolidWorksCapability()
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
