using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;
using System.Reflection;

namespace FenveTor.MeridianServices
{
    /// <summary>
    /// Reads the subscribers of a notification from the subscriptions database, the one the
    /// NotificationsManager's construction string names (MeridianSubscriptions): one row per
    /// vault, notification, subscribed object and subscriber work list.
    /// </summary>
    internal class SubscriptionsManager
    {
        private string m_ConnectionString;
        private string m_Vault;

        public void Init(string ConnectionString, string Vault)
        {
            m_ConnectionString = ConnectionString;
            m_Vault = Vault;
        }

        /// <summary>
        /// ObjectIDs is one object id, or an array of ids (the object and its group, a project);
        /// a subscriber of any of them is returned once. Returns the work lists, or null when
        /// nobody subscribed.
        /// </summary>
        public object GetSubscribers(string NoteName, object ObjectIDs)
        {
            IEnumerable<object> ids = ObjectIDs is Array ? ((Array)ObjectIDs).Cast<object>() : new object[] { ObjectIDs };
            List<string> subscribers = new List<string>();
            using (OleDbConnection con = new OleDbConnection(m_ConnectionString))
            {
                con.Open();
                using (OleDbCommand cmd = new OleDbCommand("SELECT Subscriber FROM Subscriptions WHERE Vault = ? AND NoteName = ? AND ObjectID = ?", con))
                {
                    cmd.Parameters.AddWithValue("@Vault", m_Vault);
                    cmd.Parameters.AddWithValue("@NoteName", NoteName);
                    OleDbParameter objectID = cmd.Parameters.Add("@ObjectID", OleDbType.VarWChar, 38);
                    foreach (object id in ids.Where(id => id != null && !(id is Missing) && !(id is DBNull)))
                    {
                        objectID.Value = id.ToString();
                        using (OleDbDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                string subscriber = Convert.ToString(reader[0]);
                                if (!string.IsNullOrEmpty(subscriber) && !subscribers.Contains(subscriber, StringComparer.OrdinalIgnoreCase))
                                    subscribers.Add(subscriber);
                            }
                        }
                    }
                }
            }
            return subscribers.Count > 0 ? subscribers.ToArray() : null;
        }
    }
}
