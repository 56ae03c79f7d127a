namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum VersioningSystem
    {
        VNS_NONE = 0,
        VNS_CUSTOM = 1,
        VNS_LINEAR = 2,
        VNS_HIERARCHICAL = 3,
        VNS_HIERARCHICAL_WITH_PROJECTS = 4
    }
}
