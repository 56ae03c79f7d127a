/*
 * Keeps the stored site cache settings in step with each server's health.
 * UpdateSiteCacheHealthStatus loads the global settings record and matches PollingEnabled to the
 * requested flag. It then hands the record to UpdateSiteCacheServers, which clears every server's
 * status when polling is disabled and otherwise asks each server's HealthyApi for its active
 * users. A dirty flag runs through both methods, and the record is saved only when something
 * changed. SiteCachePollingOptions holds the poll interval in seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Data.DataTransferObjects;
using FenveTor.EnterpriseService.Data.UserPreferences;
using FenveTor.EnterpriseService.ServerUtility.Persistance;
using FenveTor.SiteCache.Api.Client;

namespace FenveTor.EnterpriseService.ServerUtility.Supports
{
	/// <summary>
	/// This class deals with the way PCS polls for 'Site Caches' (aka Citrix Servers) sends 'Heartbeat'
	/// - It uses polling intervals (timer basis)
	/// </summary>
	[Serializable]
	public sealed class SiteCachePollingOptions
	{
		/// <summary>
		/// Default interval in seconds
		/// </summary>
		private const int _intervalDefault = 60;
		public SiteCachePollingOptions()
		{
			PollingInterval = _intervalDefault;
		}

		/// <summary>
		/// Returns Polling Interval in milliseconds
		/// </summary>
		/// <returns></returns>
		public double GetPollingInterval()
		{
            // A zero or negative interval falls back to the 60-second default. For example, 0
            // gives 60 × 1000 = 60000 ms, and 30 gives 30000 ms.
            return ((PollingInterval <= 0 ? _intervalDefault : PollingInterval) * 1000);
		}


		/// <summary>
		/// Interval in seconds that 'Site Caches' should check-in on PCS
		/// </summary>
		public int PollingInterval { get; set; }
	}

    public sealed class SiteCachePoller
    {
        private const string SITECACHE_GLOBALSETTINGS = "SiteCacheSettings";

        /// <summary>
        /// Compares the lists as sets, ignoring case, and treats null the same as an empty list.
        /// Duplicates are not counted: ["a","a","b"] and ["a","b","b"] compare equal, because the
        /// counts match and every item is found in the other list.
        /// </summary>
        private static bool AreListsEqual(IList<string> listLeft, IList<string> listRight)
        {
            if (listLeft == null && listRight == null)
                return true;

            if (listLeft == null)
                return listRight.Count == 0;
            if (listRight == null)
                return listLeft.Count == 0;

            if (listLeft.Count != listRight.Count)
                return false;

            // Both directions are checked because equal counts alone don't rule out duplicates.
            // ["a","a"] against ["a","b"] passes the first check but fails on "b".
            if ((from item1 in listLeft select listRight.Any(item2 => item1.Equals(item2, StringComparison.InvariantCultureIgnoreCase))).All(search => search))
                return (from item2 in listRight select listLeft.Any(item1 => item1.Equals(item2, StringComparison.InvariantCultureIgnoreCase))).All(search => search);

            return false;
        }

        public static void UpdateSiteCacheHealthStatus(Action<string> logInfo, bool pollingDisabled = false)
        {
            DbUserPreferencesDao dao = PersistanceHelper.GetDao<DbUserPreferencesDao>();
            // A missing DAO or settings record ends the update silently.
            if (dao == null)
                return;

            DbSiteCacheSettingsDto siteCacheConfigSettings = dao.GetGlobalSettings<DbSiteCacheSettingsDto>(SITECACHE_GLOBALSETTINGS);
            if (siteCacheConfigSettings == null)
                return;

            // The record is dirty when the stored PollingEnabled equals pollingDisabled, which is
            // the opposite of the wanted state. For example, stored true with pollingDisabled true
            // marks it dirty and sets it to false.
            bool settingsDirty = siteCacheConfigSettings.PollingEnabled == pollingDisabled;

            if (settingsDirty)
                siteCacheConfigSettings.PollingEnabled = !pollingDisabled;

            settingsDirty = UpdateSiteCacheServers(siteCacheConfigSettings, settingsDirty, logInfo, pollingDisabled);

            // The record is saved only if it is dirty and has at least one server. A
            // PollingEnabled change on a record with no servers is therefore not stored.
            if (settingsDirty && siteCacheConfigSettings.SiteCacheServers != null && siteCacheConfigSettings.SiteCacheServers.Count != 0)
                dao.SaveGlobalSettings<DbSiteCacheSettingsDto>(SITECACHE_GLOBALSETTINGS, null, siteCacheConfigSettings);
        }

        /// <summary>
        /// Polls each server of the settings; returns whether the settings changed.
        /// </summary>
        internal static bool UpdateSiteCacheServers(DbSiteCacheSettingsDto siteCacheConfigSettings, bool settingsDirty, Action<string> logInfo, bool pollingDisabled)
        {
            if (siteCacheConfigSettings.SiteCacheServers != null)
            {
                foreach (var siteCacheServer in siteCacheConfigSettings.SiteCacheServers)
                {
                    if (pollingDisabled)
                    {
                        // Once the record is dirty, later comparisons are skipped, but every
                        // server's fields are still reset.
                        if (!settingsDirty)
                            settingsDirty |= (siteCacheServer.Unavailable || !AreListsEqual(siteCacheServer.ActiveUsers, null));

                        siteCacheServer.Unavailable = false;
                        siteCacheServer.ActiveUsers = null;
                    }
                    else
                    {
                        // A new client is created for each server on every call.
                        var siteCacheClient = new HealthyApi(siteCacheServer.Address, null);

                        string error = null;
                        List<string> activeUsers = siteCacheClient.HealthyUsers(out error);
                        // A null user list means the server did not respond. The status is
                        // unchanged when the stored Unavailable flag already matches that.
                        bool isStatusUnchanged = siteCacheServer.Unavailable == (activeUsers == null);

                        if (!settingsDirty)
                            settingsDirty |= (!isStatusUnchanged || !AreListsEqual(siteCacheServer.ActiveUsers, activeUsers));

                        // The stored status and users are overwritten whether or not the record is
                        // dirty.
                        siteCacheServer.Unavailable = (activeUsers == null);
                        siteCacheServer.ActiveUsers = (activeUsers);

                        // A message is logged only when availability flips, not on every poll.
                        if (!isStatusUnchanged)
                        {
                            if (siteCacheServer.Unavailable)
                                logInfo("Site Cache Server '" + siteCacheServer.Address + "' is unavailable" + string.Format("{0}", error == null ? "." : " due to the reason: " + error));
                            else
                                logInfo("Site Cache Server '" + siteCacheServer.Address + "' is now available.");
                        }
                    }
                }
            }

            return settingsDirty;
        }
    }
}
