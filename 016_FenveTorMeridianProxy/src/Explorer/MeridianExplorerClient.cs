/*
 * Reads viewer data for one document from a Meridian repository: its watermark and its ForgeID.
 * Both methods reject a null clientContext and do their repository work inside
 * StaMethod.StaInvoke, using a transaction from Utils.CreateMeridianTransaction. When documentID
 * is empty they look it up from revisionID. If the document does not exist they return their
 * starting value: a fresh Watermark, or an empty string. Neither method commits the transaction.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.Identity;
using FenveTor.EnterpriseService.Contracts.DataContracts.MeridianSettings;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.Meridian;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Supports;
using System;
using System.Drawing;

namespace FenveTor.MeridianProxy.Explorer
{
    public class MeridianExplorerClient : IMeridianExplorerClient
    {
        /// <summary>
        /// The watermark comes from evaluating the DraftPrint_SetWaterMark script expression
        /// against the chosen document version. The values the script leaves on the metadata's
        /// viewer are then copied.
        /// </summary>
        public Watermark GetWatermark(MeridianClientContext clientContext, String documentID, String revisionID, EnterpriseUser user)
        {
            if (clientContext == null)
            {
                throw new ArgumentNullException("clientContext");
            }

            Watermark watermark = new Watermark();
            var vault = clientContext.Vault;            

            StaMethod.StaInvoke(() =>
            {                      
                using (BCRepository repository = Utils.CreateMeridianTransaction(clientContext))
                {
                    // With no documentID, the owning object is found from revisionID, so callers
                    // may pass either id.
                    if(String.IsNullOrEmpty(documentID))
                    {
                        documentID = repository.GetFSObjectIDWithVersionID(revisionID);
                    }

                    if(!repository.FSObjectExists(documentID))
                    {
                        // Returning from the lambda leaves the initial new Watermark() as the
                        // result.
                        return;
                    }

                    BCDocument document = repository.GetFSObject(documentID) as BCDocument;
                    BCDocument docVersion = Utils.GetDocumentVersion(document, revisionID);                   

                    using (BCServiceProvider sp = repository.CreateServiceProvider(BCServiceProviderType.ServiceProviderTypeClientAndServer))
                    {
                        using (BCSMetadata metadata = new BCSMetadata(sp, docVersion))
                        {
                            // The script must run before WaterMark is read, because the copied
                            // values are taken from the metadata after evaluation.
                            metadata.EvaluateScriptExpression("DraftPrint_SetWaterMark");
                            BCSWatermark bcWatermark = metadata.Client.Viewer.WaterMark;
                            // Text and Font become empty strings when null, but TitleText and
                            // TitleFont are copied as they are. Color passes B, G, R as FromArgb's
                            // red, green and blue with alpha 0, swapping red and blue. For
                            // example, R=255, G=0, B=0 gives ToArgb() = 0x000000FF, which is 255.
                            watermark = new Watermark()
                            {
                                IsEmpty = false,
                                Text = bcWatermark.Text == null ? string.Empty : bcWatermark.Text,
                                Font = bcWatermark.Font == null ? string.Empty : bcWatermark.Font,
                                Size = bcWatermark.Size,
                                Color = Color.FromArgb(0, bcWatermark.Color.B, bcWatermark.Color.G, bcWatermark.Color.R).ToArgb(),
                                Angle = bcWatermark.Angle,
                                Style = (int)bcWatermark.Style,
                                FrameWidth = bcWatermark.FrameWidth,
                                TitleText = bcWatermark.TitleText,
                                TitleFont = bcWatermark.TitleFont,
                                TitleFontSize = bcWatermark.TitleFontSize,
                                TitleStyle = (int)bcWatermark.TitleStyle,
                                Transparency = bcWatermark.Transparency
                            };
                        }
                    }
                }
            });

            return watermark;
        }

        /// <summary>
        /// Returns "" when the document is missing or the requested version is not found.
        /// </summary>
        public string GetForgeID(MeridianClientContext clientContext, String documentID, String revisionID)
        {
            if (clientContext == null)
            {
                throw new ArgumentNullException("clientContext");
            }

            String forgeID = "";
            var vault = clientContext.Vault;

            StaMethod.StaInvoke(() =>
            {
                using (BCRepository repository = Utils.CreateMeridianTransaction(clientContext))
                {
                    if (String.IsNullOrEmpty(documentID))
                    {
                        documentID = repository.GetFSObjectIDWithVersionID(revisionID);
                    }

                    if (!repository.FSObjectExists(documentID))
                    {
                        return;
                    }

                    BCDocument document = repository.GetFSObject(documentID) as BCDocument;
                    // A non-empty revisionID always selects a version's ForgeID, even when
                    // documentID was supplied. Without one, the document's own ForgeID is used.
                    if (!string.IsNullOrEmpty(revisionID))
                    {
                        BCDocument docVersion = Utils.GetDocumentVersion(document, revisionID);
                        if (docVersion != null)
                        {
                            forgeID = docVersion.ForgeID;
                        }                        
                    }
                    else
                    {
                        forgeID = document.ForgeID;
                    }
                }
            });

            return forgeID;
        }
    }
}
