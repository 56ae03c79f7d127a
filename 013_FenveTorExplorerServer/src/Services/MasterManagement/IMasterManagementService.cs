namespace FenveTor.ExplorerServer.Services.MasterManagement
{
    /// <summary>
    /// The master-management service as callers resolve it from the service facade. It offers no
    /// operations of its own yet.
    /// </summary>
    public interface IMasterManagementService
    {
    }
}
