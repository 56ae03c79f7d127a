// Data types of the generated ICWebAccessService client (the generated file lacked them): SOAP-encoded types of urn:ICWebAccessService with the members this code reads.
namespace IXMEFEN.MeridianEdm.Domain.WebAccessService {
    using System.Xml.Serialization;

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class PublishedLocation {
        /// <summary>
        /// Read and written as a public get/set property. With no SoapElement attribute, the
        /// SOAP-encoded serializer uses the property name itself, so renaming it changes the wire
        /// name and the service's XML no longer maps to it.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Mapped the same way as ID. A response that lacks this element leaves it null rather than
        /// failing, so readers must allow for null.
        /// </summary>
        public string DisplayName { get; set; }
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class PublishedLocationInfo {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class FSObjectBrowseInfo {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class SearchParam {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class PropertyDef {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class FSObject {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class Document {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class DocumentInfo {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class UserInfo {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class DocWFStateInfo {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class DocWFTransitionInfo {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class DocWorkflowState {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class DocWorkflowTransition {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class DocWorkflowDefinition {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class DocType {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class DocumentTemplate {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class Command {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class WorkflowState {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class Collection {
    }

    [SoapType(Namespace="urn:ICWebAccessService")]
    public partial class SiteCacheServer {
    }

    /// <summary>
    /// SOAP-encoded enum: without SoapEnum attributes, each value is written and read as its member
    /// name, not its number, so the spelling of each member is what the service sees.
    /// </summary>
    [SoapType(Namespace="urn:ICWebAccessService")]
    public enum PROPDEF_COLLECTION_TYPE {
        /// <summary>
        /// This is the only declared value, and as the zero value it is what a new field of this
        /// type holds. A response carrying any other name makes deserialization throw instead of
        /// mapping to a number.
        /// </summary>
        PROPDEF_COLLECTION_TYPE_DEFAULT,
    }
}
