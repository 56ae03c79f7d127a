namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum VersioningKind
    {
        VN_NONE = 0,
        VN_ALPHA = 1,
        VN_ALPHACAPITAL = 2,
        VN_NUMERIC = 3,
        VN_ZERONUMERIC = 4,
        VN_ALPHANUMERIC = 5,
        VN_ALPHACAPITALNUMERIC = 6
    }
}
