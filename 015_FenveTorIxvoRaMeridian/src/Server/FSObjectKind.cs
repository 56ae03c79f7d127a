namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum FSObjectKind
    {
        EFF_DOCSONLY = 1,
        EFF_FOLDERSONLY = 2,
        /// <summary>
        /// EFF_ALL is EFF_DOCSONLY | EFF_FOLDERSONLY (1 | 2), and EFF_HYBRIDALL is EFF_HYBRIDDOCS |
        /// EFF_DOCSONLY (4 | 1).
        /// </summary>
        EFF_ALL = 3,
        EFF_HYBRIDDOCS = 4,
        EFF_HYBRIDALL = 5,
        // Names the meridian proxy (016) uses.
        FSKindFolder = EFF_FOLDERSONLY,
        // Names the vault module (009) uses.
        FSOBJECT_FOLDER = EFF_FOLDERSONLY,
        bcmFSOtFolder = EFF_FOLDERSONLY,
    }
}
