/*
 * Describes how related entities are selected: by a relation kind, a reference direction and
 * reference type names, and by a property name with a comparison operator.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.Publishing.Meridian
{
    [DataContract(Namespace = Constants.enterpriseServicesNamespace)]
    public class EntityRelationProviderSettings
    {
        public EntityRelationProviderSettings()
        {
            OnDeserializing();
        }


        [DataMember]
        public EntityRelationKind RelationType { get; set; }

        [DataMember]
        public RelationReferenceFlags ReferenceDirection { get; set; }

        [DataMember]
        public Collection<string> ReferenceTypeNames { get; set; }

        [DataMember]
        public string PropertyName { get; set; }

        [DataMember]
        public RelationPropertyOperatorKind PropertyOperator { get; set; }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            this.OnDeserializing();
        }

        /// <summary>
        /// Runs from the constructor and before deserialization, so ReferenceTypeNames starts as an
        /// empty collection that callers can add to. Values in the data replace these defaults, and
        /// PropertyName gets no default, so it stays null.
        /// </summary>
        void OnDeserializing()
        {
            ReferenceTypeNames = new Collection<string>();
            ReferenceDirection = RelationReferenceFlags.Outgoing;
            PropertyOperator = RelationPropertyOperatorKind.Contains;
            RelationType = EntityRelationKind.DocumentReference;
        }
    }

}
