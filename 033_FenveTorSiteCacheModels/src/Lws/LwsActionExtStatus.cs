using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace FenveTor.SiteCache.Models.Lws
{
    /// <summary>
    /// The uint base is needed because 0x80000000 is out of range for int.
    /// </summary>
    [Serializable]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LwsActionExtStatus : uint //HRESULT
    {
        Succeeded = 0u, //S_OK
        NotModified = 1u, 
        ModifiedInLws = 2u,
        FileIsReadOnly = 3u, //file is in use and cannot be opened for writing
        FileIsMissingWrn = 4u,//file is missing in L-Drive, but exists in attachment folder under the name FileName_RevisionLabel 

        /// <summary>
        /// This follows the HRESULT layout: the top bit 0x80000000 marks failure. Conflict
        /// (0x80000002) has it set and is an error, while FileIsMissingWrn (4) does not and is only
        /// a warning.
        /// </summary>
        Failed = 0x80000000, // Failed
        Conflict = 0x80000002, // is L-Drive, but another document already exists
        HttpError = 0x80000003, //detailed Http error codes 400+
        FileIsMissingErr = 0x80000004, //file is missing in L-Drive, but exists in attachment folder under the name FileName_RevisionLabel
        Canceled = 0x80000005, //Request was canceled by the client    
    }
}
