/*
 * Declares a data contract with no members. Its constructor and its [OnDeserializing] hook both
 * call one shared parameterless method, so any defaults placed there apply on direct construction
 * and before deserialization.
 */
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Documentum
{
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class DocumentumAdaptorSettings
    {
        public DocumentumAdaptorSettings()
        {
            OnDeserializing();
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            this.OnDeserializing();
        }

        void OnDeserializing()
        {

        }
    }
}
