namespace FenveTor.IxvoRa.Meridian.Server
{
    public enum VersioningMoment
    {
        VM_ONCREATEDRAFT,
        VM_ONSUBMITDRAFT,
        VM_ONCREATEDRAFT_FOR_PROJECTS
    }
}
