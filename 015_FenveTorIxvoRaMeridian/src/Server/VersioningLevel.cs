namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum VersioningLevel
    {
        VNL_BASE,
        VNL_1ST,
        VNL_SUBSEQUENT
    }
}
