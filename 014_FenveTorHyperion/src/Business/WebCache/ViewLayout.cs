namespace FenveTor.Hyperion.Business.WebCache
{
    using System;

    /// <summary>
    /// The server side of one client view (a repository view of the Explorer layout), as the web
    /// application caches it per user.
    /// </summary>
    [Serializable]
    public partial class ViewLayout
    {
        /// <summary>
        /// The view shows the master repository (not a project or WIP copy).
        /// </summary>
        public bool IsMasterRepository { get; set; }
    }
}
