/*
 * Keeps UI state values in one AppConfigManager object, grouped first by account name and then by
 * value name. Writes go through Update, which loads the stored object, applies the change and
 * stores it back under one static lock; Get loads a fresh copy under the same lock. Account names
 * match without regard to case, value names with it.
 */
namespace FenveTor.Hyperion.Supports
{
    using System;
    using System.Collections.Generic;

    using FenveTor.Afx.Extensions.AppConfiguration;

    /// <summary>
    /// The client's UI state values (widget sizes, open panels ...), by account name and then by value
    /// name, kept by AppConfigManager.
    /// </summary>
    [Serializable]
    public class WidgetStateCollection
    {
        /// <summary>
        /// Shared by Get and Update, so within this process no read or write runs between another
        /// write's load and store.
        /// </summary>
        private static readonly object SyncRoot = new object();

        public WidgetStateCollection()
        {
            Accounts = new Dictionary<string, Dictionary<string, object>>(StringComparer.OrdinalIgnoreCase);
        }

        public Dictionary<string, Dictionary<string, object>> Accounts { get; set; }

        public static void Set(string accountName, string name, object value)
        {
            Update(all =>
            {
                Dictionary<string, object> states;
                if (!all.Accounts.TryGetValue(accountName, out states))
                {
                    // Created with the default comparer, so value names are case-sensitive:
                    // "Width" and "width" are two entries.
                    states = new Dictionary<string, object>();
                    all.Accounts[accountName] = states;
                }
                states[name] = value;
            });
        }

        /// <summary>The stored value, else <paramref name="defaultValue"/>.</summary>
        public static object Get(string accountName, string name, object defaultValue)
        {
            lock (SyncRoot)
            {
                Dictionary<string, object> states;
                object value;
                // Both lookups must succeed: an account that lacks the name returns defaultValue,
                // while a stored null comes back as null.
                return Load().Accounts.TryGetValue(accountName, out states) && states.TryGetValue(name, out value) ? value : defaultValue;
            }
        }

        public static void Clear(string accountName, string name)
        {
            Update(all =>
            {
                Dictionary<string, object> states;
                // A missing account or name changes nothing, yet the whole object is still stored
                // again.
                if (all.Accounts.TryGetValue(accountName, out states))
                    states.Remove(name);
            });
        }

        public static void ClearAll(string accountName)
        {
            Update(all => all.Accounts.Remove(accountName));
        }

        private static WidgetStateCollection Load()
        {
            var all = AppConfigManager.GetConfigurationOrDefault<WidgetStateCollection>();
            // Stored dictionaries come back case-sensitive.
            all.Accounts = new Dictionary<string, Dictionary<string, object>>(all.Accounts ?? new Dictionary<string, Dictionary<string, object>>(), StringComparer.OrdinalIgnoreCase);
            return all;
        }

        /// <summary>
        /// Load, change and store happen under one lock, so two concurrent Set calls can't both
        /// start from the same copy and lose one of the changes.
        /// </summary>
        private static void Update(Action<WidgetStateCollection> change)
        {
            lock (SyncRoot)
            {
                var all = Load();
                change(all);
                AppConfigManager.SetConfiguration(all);
            }
        }
    }
}
