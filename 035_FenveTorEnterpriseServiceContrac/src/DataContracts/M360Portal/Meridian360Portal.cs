/*
 * Data contracts describe portal content: a blob location with its separate access token, a
 * document-number value keyed by template field, and name mappings that tie one field across
 * portal, Meridian and Explorer names. Meridian360PortalMap gathers these field mappings together
 * with page panel mappings, while Meridian360PortalConfig holds tenant details as plain fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenveTor.EnterpriseService.Contracts.DataContracts.Common;

namespace FenveTor.EnterpriseService.Contracts.DataContracts.M360Portal
{
    [Serializable]
    [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
    public class BlobReference
    {
        [DataMember]
        public string Uri { get; set; }
        [DataMember]
        public string SasToken { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
    public class DocumentNumberField
    {
        [DataMember]
        public Guid TemplateFieldId { get; set; }
        /// <summary>
        /// Typed as object, so a non-primitive value serializes only if its runtime type is known
        /// to the serializer.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
    public class DocumentFieldMapping
    {
        [DataMember]
        public string PortalFieldName { get; set; }
        [DataMember]
        public string MeridianFieldName { get; set; }
        [DataMember]
        public string ExplorerFieldName { get; set; }
        [DataMember]
        public string MeridianCodeFieldName { get; set; }
    }

    public class Meridian360PortalConfig
    {
        public string TenantId;
        public string TenantHostUrl;
    }

    [Serializable]
    [DataContract(Namespace = "http://fenvetor.example/enterpriseservices")]
    public class Meridian360PortalMap
    {
        /// <summary>
        /// DataContractSerializer skips constructors, so only directly created maps get the empty
        /// list; PagePanelMappings starts null either way.
        /// </summary>
        public Meridian360PortalMap()
        {
            DocumentFieldMappings = new List<DocumentFieldMapping>();
        }

        [DataMember]
        public List<DocumentFieldMapping> DocumentFieldMappings { get; set; }
        [DataMember]
        public List<PagePanelMapping> PagePanelMappings { get; set; }
    }
}
