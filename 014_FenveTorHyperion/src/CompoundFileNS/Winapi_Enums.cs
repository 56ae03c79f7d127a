/*
 * Windows structured-storage constants as enums: storage element types, stat flags, and HRESULT
 * result codes.
 */
namespace CompoundFileNS
{
    public enum STGTY : int
    {
        STGTY_STORAGE = 1,
        STGTY_STREAM = 2,
        STGTY_LOCKBYTES = 3,
        STGTY_PROPERTY = 4
    }

    public enum STATFLAG : uint
    {
        STATFLAG_DEFAULT = 0,
        STATFLAG_NONAME = 1,
        STATFLAG_NOOPEN = 2
    }

    /// <summary>
    /// Backed by uint so failure codes with the high bit set, such as E_FAIL, stay non-negative
    /// values.
    /// </summary>
    public enum HRESULT : uint
    {
        S_OK = 0,
        S_FALSE = 1,
        E_FAIL = unchecked((uint)0x80004005)
    }
}
