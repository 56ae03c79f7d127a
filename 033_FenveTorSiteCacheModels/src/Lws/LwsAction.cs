using FenveTor.SiteCache.Models.Support;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;


namespace FenveTor.SiteCache.Models.Lws
{
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class LwsAction
    {
        /// <summary>
        /// Both states start as Unknown, not as the enum's default value, so a state that was never
        /// set cannot be taken for a real one.
        /// </summary>
        public LwsAction()
        {
            DocumentState = LwsState.Unknown;
            FileState = LwsState.Unknown;
        }

        /// <summary>
        /// Actions to be executed.
        /// Explorer Client passes its action id.
        /// Web Access passes document id.
        /// </summary>
        [JsonProperty("ActionId")]
        public int ActionId { get; set; }

        /// <summary>
        /// Action type
        /// </summary>
        [JsonProperty("ActionType"), JsonConverter(typeof(StringEnumConverter))]
        public LwsActionType ActionType { get; set; }

        /// <summary>
        /// Document ID
        /// </summary>
        [JsonProperty("DocumentId")]
        public string DocumentId { get; set; }

        /// <summary>
        /// Document revision
        /// </summary>
        [JsonProperty("RevisionId")]
        public string RevisionId { get; set; }

        /// <summary>
        /// Content type.
        /// Explorer Client passes document details.
        /// Web Access passes file details - '~Files' '~Files / DocID.CtxID' '~Files / DocID.CtxID / Filename'
        /// </summary>
        [JsonProperty("ContentType"), JsonConverter(typeof(StringEnumConverter))]
        public LwsContentType ContentType { get; set; }

        /// <summary>
        /// Part name (operation - DOWNLOAD)
        /// Explorer Client specifies the part name of the component.
        /// Web Access leaves this property empty
        /// </summary>
        [JsonProperty("PartName")]
        public string PartName { get; set; }

        /// <summary>
        /// Local file path where to copy the file to.
        /// Explorer Client passes local path.
        /// WebAccess leaves it blank
        /// </summary>
        [JsonProperty("FilePath")]
        public string FilePath { get; set; }

        /// <summary>
        /// Current modification date hex context
        /// </summary>
        [JsonProperty("ModificationDateContext")]
        public string ModificationDateContext { get; set; }

        /// <summary>
        /// This is populated by the LWS for the (Web Access) ActionType.DOWNLOAD command only.
        /// The input ActionResult.FilePath will not be populated. The client services (Web Access services) must construct the local URL link which will be hosted by the client service (Web Access services).
        /// </summary>
        [JsonProperty("ContentURL")]
        public string ContentURL { get; set; }

        /// <summary>
        /// Indicates whether a document is locked in the repository for ActionType.LOCK or unlocked for ActionType.UNLOCK.
        /// CheckOut and CheckIn should set this property to DOCUMENTSTATE_UNKNOWN.
        /// </summary>
        [JsonProperty("DocumentState"), JsonConverter(typeof(StringEnumConverter))]
        public LwsState DocumentState { get; set; }

        /// <summary>
        /// FILESTATE_READONLY   file system public state of readonly
        /// FILESTATE_READWRITE  file system public state of read-write
        /// For Download, a file could be saved as readonly in the local cache, with working read-write files outside of the cache.
        /// </summary>
        [JsonProperty("FileState")]
        public LwsState FileState { get; set; }

        /// <summary>
        /// The indicator if available who has the document checked out in the Repository.  
        /// </summary>
        [JsonProperty("LockedFor")]
        public string LockedFor { get; set; }
        /// <summary>
        /// This property and the ones below use JsonProperty. The class is OptIn, so any member
        /// without the attribute is never serialized.
        /// </summary>
        [JsonProperty("ParentDocID")]
        public string ParentDocID { get; set; }
        /// <summary>
        /// Shared Folder ID.
        /// </summary>
        [JsonProperty("SharedFolderID")]
        public string SharedFolderID { get; set; }

        /// <summary>
        /// Specifies which custom attributes information will be returned by the web service.
        /// </summary>
        [JsonProperty("CustomAttrs")]
        public int CustomAttrs { get; set; }

        /// <summary>
        /// Sent through as a raw string. Nothing in this model checks or parses it.
        /// </summary>
        [JsonProperty("CustomQuery")]
        public string CustomQuery { get; set; }
    }
}
