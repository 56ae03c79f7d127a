using FenveTor.Explorer.Common.BusinessObjects;

namespace FenveTor.Explorer.Common.BusinessObjects
{
    /// <summary>
    /// Represents subset of location where the client files are stored.
    /// </summary>
    public enum ContentLocationType
    {
        /// <summary>
        /// Contents are stored in the server master repository.
        /// </summary>
        Database = 0x01,

        /// <summary>
        /// Content are in the IDOL Media Server Arcihve.
        /// </summary>
        MeridianStreamFolder = 0x02,
        // Names the Explorer server (013) uses.
        Blob = 3,
        Reference = 4,
        ReferencedServer = 5,
        Unc = 6,
        Unknown = 7,
        // Names the DMS Explorer module (008) uses.
        Local = Unc,
        Hybrid = MeridianStreamFolder,
    }
}
