/*
 * Serves JSON methods for viewing, downloading and comparing documents. PrepareViewOrDownloadData
 * resolves the view layout and combines request flags with WebConfigDto.Current switches. It then
 * walks the selected revisions until one is accessible and has content, records audit entries, and
 * hands off to PrepareViewingData, PrepareDownloadFromWA or PrepareDownloadData. The other methods
 * fetch watermarks, look up an area, and compare the references of two revisions with paging. The
 * reference comparison writes the compare-dialog preferences that LOAD_COMPARE_REFERENCES reads
 * back.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Dynamic;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.Supports;
using FenveTor.Logging;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Security;
using FenveTor.Explorer.Common.BusinessObjects.Layouts;
using Microsoft.Owin.Security;
using System.Net.Sockets;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.Themes;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Hyperion.LocalDtos.Common;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Hyperion.Business.WebApi.Supports;
using CompareResult = FenveTor.Explorer.Common.BusinessObjects.Items.PropertyCompareResult;
using System.Web;

namespace FenveTor.Hyperion.Business.WebApi
{
    public partial class ExplorerData : ExplorerClientJsonServiceBase
	{
        #region View & ViewOnWa & Download

        #region Methods

        /// <summary>
        /// Handles both viewing and downloading; ViewModeIsActive selects the view path, otherwise
        /// the download path runs. Most string flags only need to be non-empty, but downloadFromWA
        /// and forbidEditRedlines must equal "true" ignoring case, so "TRUE" counts and "yes" does
        /// not.
        /// </summary>
        [JsonMethod("DOWNLOAD_OR_VIEW_SETTINGS")]
        public ViewOrDownloadDataResponse PrepareViewOrDownloadData(string viewID, List<string> RevisionIDColl, string PageHeader, string CompareID, string ct, string ViewModeIsActive,
            string contentItemID, string hybridPartName, string amviewx, string adobe, string amdownload, string downloadFromWA, string forbidEditRedlines, bool forDownload, bool renditionWithRedlines)
        {
            ViewLayout viewLayout = LayoutFacade.GetServerViewLayout(viewID);

            // The selection must be non-empty before it is indexed. The retry loop below removes
            // failing entries from this same list, so the caller's list is changed in place.
            if (RevisionIDColl == null || RevisionIDColl.Count == 0) throw new Exception("No document selected");

            string revisionId = RevisionIDColl[0];

            string compareId = CompareID;
            bool isViewModeActive = !string.IsNullOrEmpty(ViewModeIsActive);
            bool useAdobaViewer = !string.IsNullOrEmpty(adobe) && WebConfigDto.Current.EnableAdobeViewer;
            bool usePdfTron = WebConfigDto.Current.EnablePDFTronViewer;
            // The server-side viewer is chosen when Adobe is both requested and enabled, or
            // whenever PDFTron is enabled in the configuration, whatever the request says.
            bool useServerPdfTron = useAdobaViewer || usePdfTron;
            bool useClientViewer = !string.IsNullOrEmpty(amviewx) && WebConfigDto.Current.EnableClientSideViewer;

            bool useControlDownload = !string.IsNullOrEmpty(amdownload) && WebConfigDto.Current.EnableDownloadControl;
            bool downloadFromAMDownloadControl = !string.IsNullOrEmpty(downloadFromWA) && downloadFromWA.Equals("true", StringComparison.OrdinalIgnoreCase);

            bool _forbidEditRedlines = !string.IsNullOrEmpty(forbidEditRedlines) && forbidEditRedlines.Equals("true", StringComparison.OrdinalIgnoreCase);

            #region Gérer les permissions HDR et R

            // Even when the caller allows editing redlines, lacking UpdateMetadata permission
            // forces them off. The check runs against the first selected revision, before the loop
            // may move on to another one.
            if (!_forbidEditRedlines && !ExplorerFacade.CheckPermission(viewLayout, BusinessObjectCategory.Document, null, revisionId, ItemPermission.UpdateMetadata))
            {
                _forbidEditRedlines = true;
            }

            #endregion

            bool showContentIfWA = WebConfigDto.Current.ViewFromWebAccess;
            bool asRedlinesRequired = false;


            #region page exceptions

            // Page overrides apply only in view mode with a page header. A matching property page
            // can turn on web-access content and require redlines.
            if (isViewModeActive && !String.IsNullOrWhiteSpace(PageHeader))
            {
                ClientPageDefinition pageDefinition = viewLayout.GetPropertyPage(PageHeader.Trim());

                if (pageDefinition != null)
                {
                    // Uses OR so a page setting can enable web-access content but never disable a
                    // configuration that already enables it.
                    showContentIfWA = WebConfigDto.Current.ViewFromWebAccess || pageDefinition.ShowWAContent;
                    asRedlinesRequired = pageDefinition.UseMeridianRedlines;
                }
            }

            #endregion

            // In client: force redlines if it is possible
            bool forceRedlines = !asRedlinesRequired && !_forbidEditRedlines;

            ContentType contentType = ContentType.NoContent;
            // Enum.Parse is case-sensitive and throws on a name that is not a ContentType member.
            // An empty ct, or an explicit NoContent, falls back to the layout default below.
            if (!string.IsNullOrWhiteSpace(ct))
            {
                contentType = (ContentType)Enum.Parse(typeof(ContentType), ct);
            }
            if (contentType == ContentType.NoContent)
            {
                // Example: with ct empty and ShowContentOption Native the result is Native; any
                // other ShowContentOption gives Rendition.
                if (viewLayout.ShowContentOption == ShowContentType.Native)
                {
                    contentType = ContentType.Native;
                }
                else
                {
                    contentType = ContentType.Rendition;
                }
            }
            List<string> extraPropertyIDColl = new List<string>();
            // PrintQuality is requested only in view mode, because it is read only on that path to
            // fill RenditionPrintQuality.
            if (isViewModeActive) extraPropertyIDColl.Add(SystemProperty.PrintQuality.ToString());

            ViewOrDownloadDataResponse infoResult = null;
            Document doc = null;
            ContentItem ci = null;
            bool someContentItemsNotAvailable = false;
            // Tries revisions in order. When the current one has no access, no content or no
            // content item and others remain, it is dropped and the next is loaded. When only one
            // remains, its failing response is returned as is. Example: for [A, B, C] where A has
            // no content, A is removed, B is loaded, and if B succeeds the loop ends with
            // SomeContentItemsNotAvailable set to true.
            do
            {
                infoResult = LoadViewOrDownloadData(viewLayout, revisionId, contentType, hybridPartName, out doc, out ci, true, forDownload, extraPropertyIDColl);
                // Set on every iteration so the configuration flag is present on whichever
                // response is finally returned.
                infoResult.NoSiteCacheConfirmation = WebConfigDto.Current.NoSiteCacheConfirmation;
                if (!infoResult.UserHasAccess || !infoResult.ContentAvailable || ci == null)
                {
                    if (RevisionIDColl.Count > 1)
                    {
                        someContentItemsNotAvailable = true;
                        RevisionIDColl.RemoveAt(0);
                        if (RevisionIDColl.Count > 0)
                        {
                            revisionId = RevisionIDColl[0];
                        }
                        else return infoResult;
                    }
                    else return infoResult;
                }
            } while (!infoResult.UserHasAccess || !infoResult.ContentAvailable || ci == null);
            infoResult.SomeContentItemsNotAvailable = someContentItemsNotAvailable;

            // Overrides the loaded item's data type so later steps treat the content as an
            // annotated PDF.
            if (renditionWithRedlines) ci.ContentDataType = ContentDataType.AnnotatedPDF;

            if (isViewModeActive)
            {
                infoResult.RenditionPrintQuality = doc.GetNullablePropertyValueInt32(SystemProperty.PrintQuality);
                // The audit action follows the resolved content type: Rendition gives
                // ViewRendition, anything else gives ViewNative.
                AuditActionType actionType = contentType == ContentType.Rendition ? AuditActionType.ViewRendition : AuditActionType.ViewNative;
                ExplorerFacade.ExplorerService(viewLayout).Audit(viewLayout.RepositoryName, BusinessObjectCategory.Document, doc.ID, revisionId, actionType);

                Document compareDoc = null;
                string otherContentName = String.Empty;
                // Compare Service
                if (!string.IsNullOrEmpty(compareId))
                {
                    ContentItem compareContentItem = null;
                    // The compare revision is loaded with no hybrid part, with forDownload false
                    // and without extra properties. If it fails, its own response is returned
                    // instead of the main one.
                    ViewOrDownloadDataResponse compareInfoResult = LoadViewOrDownloadData(viewLayout, compareId, contentType, String.Empty, out compareDoc, out compareContentItem, true, false);

                    if (!compareInfoResult.UserHasAccess || !compareInfoResult.ContentAvailable || compareContentItem == null)
                    {
                        return compareInfoResult;
                    }

                    otherContentName = compareContentItem.Name;
                    // A PDF compare item only marks the result as not comparable; the compare name
                    // and audit still proceed.
                    if (compareContentItem.ContentDataType == ContentDataType.PDF)
                    {
                        infoResult.Compareable = false;
                    }
                    // A second audit entry is written only when the compared revision belongs to a
                    // different document than the one being viewed.
                    if (compareDoc.ID != doc.ID)
                    {
                        actionType = contentType == ContentType.Rendition ? AuditActionType.ViewRendition : AuditActionType.ViewNative;
                        ExplorerFacade.ExplorerService(viewLayout).Audit(viewLayout.RepositoryName, BusinessObjectCategory.Document, compareDoc.ID, compareId, actionType);
                    }
                }
                var atemp = HttpContext.Current.Request.Form;
                return PrepareViewingData(viewLayout, infoResult, doc, ci, compareId, otherContentName, contentType, useClientViewer, useServerPdfTron,
                    showContentIfWA, asRedlinesRequired, forceRedlines, _forbidEditRedlines, compareDoc);

            }
            else
            {
                // Only the web-access download-control branch writes an audit entry here. Both
                // branches receive the revision list after any removals made by the loop.
                if (downloadFromAMDownloadControl)
                {
                    AuditActionType actionType = contentType == ContentType.Rendition ? AuditActionType.DownloadRendition : AuditActionType.DownloadNative;
                    ExplorerFacade.ExplorerService(viewLayout).Audit(viewLayout.RepositoryName, BusinessObjectCategory.Document, doc.ID, revisionId, actionType);

                    return PrepareDownloadFromWA(viewLayout, infoResult, doc, RevisionIDColl, contentType, useControlDownload);
                }
                else
                {
                    return PrepareDownloadData(viewLayout, infoResult, doc, ci, RevisionIDColl, contentType, useControlDownload, _forbidEditRedlines);
                }
            }
        }


        #endregion

        #region Misc Methods

        /// <summary>
        /// Converts viewID with ToClientSideDocumentViewID before the lookup. Failures are logged
        /// and returned as success false with the exception message rather than thrown.
        /// </summary>
        [JsonMethod("GetWaterMarks")]
        public object GetWaterMarks(string viewID, string revID)
        {
            Watermark watermarkstring = new Watermark();

            try
            {
                watermarkstring = BluePrintRepositoryFacade.GetWaterMarks(viewID.ToClientSideDocumentViewID(), revID);
            }
            catch (Exception ex)
            {
                ex.WriteError();
                return new { success = false, msg = ex.Message };
            }


            return new
            {
                success = true,
                msg = watermarkstring
            };
        }

        #endregion
        #endregion View & ViewOnWa & Download

        #region Miscellaneous

        #region CheckAreaAccessPrivilege

        /// <summary>
        /// success reports only whether the area was found. A null or empty areaID skips the lookup
        /// and returns success false with empty fields. Exceptions are logged and swallowed with
        /// the same result.
        /// </summary>
        [JsonMethod("DemandAreaAccessPrivilege")]
        public object CheckAreaAccessPrivilege(string viewID, string areaID)
        {
            bool areaExists = false;
            string areaName = string.Empty;
            string areaDescription = string.Empty;
            string iconCSSClass = string.Empty;
            try
            {
                if (areaID != null && areaID.Length > 0)
                {
                    ViewLayout viewLayout = LayoutFacade.GetServerViewLayout(viewID);
                    Area area = ExplorerFacade.GetProject(viewLayout, areaID);
                    areaExists = area != null;

                    if (area != null)
                    {
                        // Replaces the incoming id with the area's own ID, so the response carries
                        // the ID returned by GetProject.
                        areaID = area.ID;
                        areaName = area.Name;
                        areaDescription = area.GetPropertyValueString(SystemProperty.Description);
                        iconCSSClass = StyleManager.GetAreaIconCSSName(area);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.WriteError();
            }

            return new
            {
                success = areaExists,
                id = areaID.ToJsonString(),
                description = areaDescription,
                iconCSSClass,
                name = areaName.ToJsonString()
            };
        }
        #endregion

        #region Reference Comparaison

        /// <summary>
        /// Returns the saved reference-compare preferences, or defaults when none exist, together
        /// with the document reference types available in the view's layout.
        /// </summary>
        [JsonMethod("LOAD_COMPARE_REFERENCES")]
        public object GetCompareDialogPreferences(string viewID)
        {
            CompareReferencesDialogUserPreferencesDto preferences = CommonUserPreferences.GetCompareRefsDialogUserPreferences();

            if (preferences == null)
            {
                preferences = new CompareReferencesDialogUserPreferencesDto();
            }

            List<ConfigurationItem> refTypes = ExplorerFacade.GetReferenceTypes(LayoutFacade.GetServerViewLayout(viewID), BusinessObjectCategory.Document);

            return new
            {
                success = true,
                dialogPreferences = preferences,
                referenceTypes = refTypes
            };
        }

        /// <summary>
        /// Builds a two-sided list of outbound references for two revisions. It matches entries by
        /// referenced document ID ignoring case and returns one page of rows tagged EqualValues,
        /// MissingOnRight or MissingOnLeft.
        /// </summary>
        [JsonMethod("REFERENCES_COMPARISON")]
        public object GetReferencesComparison(string viewID, string sourceRevisionID, string sourceDocTypeName, string targetRevisionID, string targetDocTypeName, string refTypeName, bool showDifferencesOnly, int start, int limit)
        {
            List<Dictionary<string, object>> comparisonResults = new List<Dictionary<string, object>>();
            ViewLayout viewLayout = LayoutFacade.GetServerViewLayout(viewID);

            SortDefinition sortDefinition = null;
            FenveTor.Explorer.Common.BusinessObjects.Expressions.Expression expression = null;
            ReferenceDirection direction = ReferenceDirection.Outbound;
            // Both lists are ordered by reference type display name. Rows are grouped by
            // DisplayName, while the type filter below compares against Name.
            List<DocumentReference> sourceReferences = ExplorerFacade.GetDocumentReferences(viewLayout, String.Empty, sourceRevisionID, false,
                                                                                        direction, expression, null, sortDefinition, 0, -1)
                                                                                .Items.OrderBy(p => p.ReferenceType.DisplayName).ToList();
            List<DocumentReference> targetReferences = ExplorerFacade.GetDocumentReferences(viewLayout, String.Empty, targetRevisionID, false,
                                                                                        direction, expression, null, sortDefinition, 0, -1)
                                                                                .Items.OrderBy(p => p.ReferenceType.DisplayName).ToList();

            foreach (DocumentReference docRef in sourceReferences)
            {
                // An empty refTypeName keeps every reference type. Otherwise only source
                // references of that exact Name are considered.
                if (refTypeName.IsNullOrEmpty() || docRef.ReferenceType.Name == refTypeName)
                {
                    // The search runs over all target references, not just the filtered type. A
                    // target reference of any type to the same document therefore counts as a
                    // match.
                    DocumentReference targetDocRef = targetReferences.Find(dr => dr.Document.ID.Equals(docRef.Document.ID, StringComparison.OrdinalIgnoreCase));
                    if (targetDocRef == null)
                    {
                        Dictionary<string, object> dataRow = new Dictionary<string, object>()
                                {
                                    {"Group", docRef.ReferenceType.DisplayName.ToJsonString()},
                                    {"LeftValue", docRef.Document.Name.ToJsonString()},
                                    {"RightValue", string.Empty.ToJsonString()},
                                    {"CompareResult", (int) CompareResult.MissingOnRight}
                                };
                        comparisonResults.Add(dataRow);
                    }
                    else
                    {
                        // Matched pairs are emitted only when differences are not the only thing
                        // requested. Missing entries are always emitted.
                        if(!showDifferencesOnly)
                        {
                            Dictionary<string, object> dataRow = new Dictionary<string, object>()
                                {
                                    {"Group", docRef.ReferenceType.DisplayName.ToJsonString()},
                                    {"LeftValue", docRef.Document.Name.ToJsonString()},
                                    {"RightValue", targetDocRef.Document.Name.ToJsonString()},
                                    {"CompareResult", (int) CompareResult.EqualValues}
                                };
                            comparisonResults.Add(dataRow);
                        }
                    }
                }
            }

            // The second pass adds only target references with no source counterpart. Matched
            // pairs were already handled in the first pass and are not repeated.
            foreach (DocumentReference docRef in targetReferences)
            {
                if (refTypeName.IsNullOrEmpty() || docRef.ReferenceType.Name == refTypeName)
                {
                    if (sourceReferences.Find(dr => dr.Document.ID.Equals(docRef.Document.ID, StringComparison.OrdinalIgnoreCase)) == null)
                    {
                        Dictionary<string, object> dataRow = new Dictionary<string, object>()
                            {
                                {"Group", docRef.ReferenceType.DisplayName.ToJsonString()},
                                {"LeftValue", string.Empty.ToJsonString()},
                                {"RightValue", docRef.Document.Name.ToJsonString()},
                                {"CompareResult", (int) CompareResult.MissingOnLeft}
                            };
                        comparisonResults.Add(dataRow);
                    }
                }
            }

            // List.Sort is not stable, so the order of rows within one group is not guaranteed to
            // survive this sort.
            comparisonResults.Sort((p1,p2) => string.Compare(p1["Group"].ToString(), p2["Group"].ToString(), StringComparison.OrdinalIgnoreCase));
            // Clamps the page to the list. Example: with 25 rows, start 20 and limit 10 give
            // startLimit 20 and limitLimit min(10, 5) = 5, so rows 20–24. With start 30,
            // startLimit becomes 25 and limitLimit 0, giving an empty page.
            int startLimit = Math.Min(start, comparisonResults.Count);
            int limitLimit = Math.Min(limit, comparisonResults.Count - startLimit);
            var records = comparisonResults.GetRange(startLimit, limitLimit);

            // The chosen filter and differences-only setting are saved on every call, so the next
            // LOAD_COMPARE_REFERENCES returns them.
            CommonUserPreferences.SaveCompareDialogUserPreferences(
                new CompareReferencesDialogUserPreferencesDto
                                {ShowDifferencesOnly = showDifferencesOnly, SelectedRefTypeName = refTypeName});

            return new
                        {
                            success = true,
                            records,
                            totalCount = comparisonResults.Count,
                        };
        }

        #endregion

        #region Metadata Comparaison

        /// <summary>
        /// Reads the metadata-compare preferences, which come from a separate getter and type from
        /// the reference-compare ones. It takes no view, and defaults are returned when nothing is
        /// saved.
        /// </summary>
        [JsonMethod("LOAD_COMPARE_PROPERTIES")]
        public object GetCompareDialogPreferences()
        {
            CompareMetadataDialogUserPreferencesDto preferences = CommonUserPreferences.GetCompareDialogUserPreferences();

            if(preferences == null)
            {
                preferences = new CompareMetadataDialogUserPreferencesDto();
            }
            return new
                {
                    success = true,
                    dialogPreferences = preferences,
                }; 
        }

        #endregion

        #endregion
    }

}
