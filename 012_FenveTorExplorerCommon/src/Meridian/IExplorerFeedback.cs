#region NameSpaces

using System.Collections.Specialized;
using FenveTor.Explorer.Common.BusinessObjects.Callbacks;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
#endregion 

namespace FenveTor.Explorer.Common.Meridian
{
    /// <summary>
    /// Generic interface to be implemented by each different meridian explorer client.
    /// </summary>
    public partial interface IExplorerFeedback
    {

       /// <summary>
       /// Page data is fetched per object ID; no other member here returns it.
       /// </summary>
       FeedbackPageData GetFeedbackPageData(MeridianClientContext clientContext, string amObjectID);
       /// <summary>
       /// The remarks and request type are passed together as plain strings for the same object.
       /// </summary>
       void UpdateChangeManagementRemarks(MeridianClientContext clientContext,string amObjectID, string remarks, string requestType);
       void ButtonPressed(MeridianClientContext clientContext,string amObjectID, string buttonEventName);
       /// <summary>
       /// Redline data is sent as one whole byte array, while the matching read streams it back
       /// through a callback.
       /// </summary>
       void UpdateRedlineStream(MeridianClientContext clientContext, string amObjectID, bool enableRedlineOnRendition, byte[] redlineData);
       /// <summary>
       /// Returns nothing directly; the redline content is delivered through the callback stream
       /// instead.
       /// </summary>
       void GetRedlineStream(MeridianClientContext clientContext, string amObjectID, bool enableRedlineOnRendition, IContentStreamCallback callbackStream);
       /// <summary>
       /// Takes the raw query string collection instead of an object ID and returns a string
       /// result.
       /// </summary>
       string AttachDocument(MeridianClientContext clientContext, NameValueCollection queryStrings, string filePath, string sourceFileName);
       /// <summary>
       /// The rendition flag selects which content the edit right is checked against, as in the
       /// redline calls.
       /// </summary>
       bool CanEditRedlines(MeridianClientContext clientContext, string amObjectID, bool fRendition);
       /// <summary>
       /// The view check takes the same rendition flag as the edit check.
       /// </summary>
       bool CanViewContent(MeridianClientContext clientContext, string amObjectID, bool fRendition);


        /// <summary>
        /// Get the file XML or XPack
        /// </summary>
        /// <param name="clientContext">clientContext</param>
        /// <param name="amRevisionD">revision item</param>
        /// <param name="callbackStream">Callback with the file stream items</param>
        /// <param name="nStart">start block index</param>
        /// <param name="nCount">block size count</param>
        /// <param name="fForRendition">true for XPack or false for XML</param>
        bool GetXODStream(MeridianClientContext clientContext, string amRevisionD, IContentStreamCallback callbackStream, int nStart, int nCount, bool fForRendition);

        /// <summary>
        /// Update the file XML or XPack
        /// </summary>
        /// <param name="clientContext">Client context</param>
        /// <param name="amRevisionD">is the revision item</param>
        /// <param name="XODstream">is the stream to be updated</param>
        /// <param name="fForRendition">True for XPack or false for XML</param>
        void UpdateXODStream(MeridianClientContext clientContext, string amRevisionD, byte[] XODstream, bool fForRendition);

        /// <summary>
        /// Gets the number of bytes of this file
        /// </summary>
        /// <param name="strRevID">Revision ID</param>
        /// <param name="fForRendition">true is is the XPack, false is XML</param>
        /// <returns></returns>
        int GetMeridianXODStreamSize(MeridianClientContext clientContext, string strRevID, bool fForRendition);

    }
}
