namespace FenveTor.MeridianServices
{
    /// <summary>
    /// The asynchronous form of NotificationsManager.CommitAsync; CommitAsyncResult ends it.
    /// </summary>
    internal delegate void CommitAsyncDelegate(object so);
}
