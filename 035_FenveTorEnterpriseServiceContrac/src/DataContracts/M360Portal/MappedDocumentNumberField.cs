/*
 * Pairs a template field ID with a document field name, serialised as a data contract under a
 * fixed XML namespace.
 */
using System;
using System.Runtime.Serialization;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal
{
    [Serializable, DataContract(Namespace = "http://fenvetor.com/enterpriseservices")]
    public class MappedDocumentNumberField
    {
        [DataMember]
        public Guid TemplateFieldId { get; set; }

        [DataMember]
        public string DocumentFieldName { get; set; }
    }
}
