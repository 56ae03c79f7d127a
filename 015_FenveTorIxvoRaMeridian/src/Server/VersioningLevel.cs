namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum VersioningLevel
    {
        VNL_BASE,
        VNL_1ST,
        VNL_SUBSEQUENT,
        // Names the meridian proxy (016) uses.
        VER_MAJOR = 3,
        VER_MINOR = 4,
        VER_DOT = 5,
    }
}
