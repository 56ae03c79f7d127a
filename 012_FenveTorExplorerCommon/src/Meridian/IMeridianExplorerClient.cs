#region NameSpaces

using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
#endregion

namespace FenveTor.Explorer.Common.Meridian
{
    /// <summary>
    /// Generic interface to be implemented by each different meridian explorer client.
    /// </summary>
    public interface IMeridianExplorerClient
    {
        #region Masters

        /// <summary>
        /// Gets the watermark fields for Meridian Client
        /// </summary>
        /// <param name="clientContext">Meridian client context</param>
        /// <param name="documentID">the meridian document identifier</param>
        /// <param name="revisionID">the meridian document revision identifier</param>        
        /// <param name="user">the meridian user</param>
        /// <returns>the meridian watermark object</returns>
        Watermark GetWatermark(MeridianClientContext clientContext, string documentID, string revisionID, EnterpriseUser user);

        #endregion

        #region Compatibility with Meridian XPD

        /// <summary>
        /// Gets the meridian forge id
        /// </summary>
        /// <param name="clientContext">Meridian client context</param>
        /// <param name="documentID">the meridian document identifier</param>        
        /// <param name="revisionID">the meridian document revision identifier</param>        
        /// <returns>the meridian forge id</returns>
        string GetForgeID(MeridianClientContext clientContext, string documentID, string revisionID);

        #endregion
    }
}
