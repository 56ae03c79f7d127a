namespace FenveTor.Hyperion.Feeds
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Security;

    /// <summary>
    /// The accounts that are using the web application now: each signed-in request marks its
    /// account as seen (see Global), and an account counts as live until its sign-in would time
    /// out without further requests.
    /// </summary>
    public static class LiveUsers
    {
        private static readonly ConcurrentDictionary<string, DateTime> _lastSeen = new ConcurrentDictionary<string, DateTime>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Marks the account as seen now; a blank name is ignored.</summary>
        public static void Seen(string accountName)
        {
            if (!string.IsNullOrWhiteSpace(accountName))
                _lastSeen[accountName] = DateTime.UtcNow;
        }

        /// <summary>
        /// The accounts seen within the forms-authentication timeout; older ones are dropped.
        /// </summary>
        public static List<string> GetAccountNames()
        {
            var since = DateTime.UtcNow - FormsAuthentication.Timeout;
            foreach (var stale in _lastSeen.Where(p => p.Value < since).ToList())
            {
                DateTime dummy;
                _lastSeen.TryRemove(stale.Key, out dummy);
            }
            return _lastSeen.Keys.ToList();
        }
    }
}
