namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Extension class IDs that a repository's service provider is created for; the package
    /// part (010) creates the application's one (the client and server services) to reach the
    /// vault script's metadata.
    /// </summary>
    public enum BCExtClassID
    {
        ExtClassID_Application = 0,
    }
}
