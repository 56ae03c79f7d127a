/*
 * Keeps a workspace location's base URL, location ID and handler object in fields, reachable only
 * through an IWSLocation reference because the members are explicit; each reads null until set.
 */
using FenveTor.IxvoRa.Interop.AMCWorkSpaceUI;

namespace FenveTor.SiteCache.Api.Client
{
    public class CWorkspaceLocation : WSLocationCOM, IWSLocation
    {
        private string m_strBaseURL = null;
        private string m_strLocationID = null;
        private object m_ptrOpenIdConnectHandler = null;

        #region IWSLocation Members
        /// <summary>
        /// Replaces both values at once without checks, and is the only way to change BaseURL.
        /// </summary>
        void IWSLocation.ChangeLocation(string BaseURL, string LocationID)
        {
            this.m_strBaseURL = BaseURL;
            this.m_strLocationID = LocationID;
        }
        void IWSLocation.SelectLocation(int inParentWnd)
        {
        }

        string IWSLocation.BaseURL
        {
            get
            {
                return this.m_strBaseURL;
            }
        }

        /// <summary>
        /// Unlike BaseURL, the ID can also be set alone, leaving the URL unchanged.
        /// </summary>
        string IWSLocation.LocationID
        {
            get
            {
                return this.m_strLocationID;
            }
            set
            {
                this.m_strLocationID = value;
            }
        }

        /// <summary>
        /// Stored and returned as given; this class never reads it.
        /// </summary>
        object IWSLocation.OpenIdConnectHandler
        {
            get
            {
                return this.m_ptrOpenIdConnectHandler;
            }
            set
            {
                this.m_ptrOpenIdConnectHandler = value;
            }
        }
        #endregion
    }
}
