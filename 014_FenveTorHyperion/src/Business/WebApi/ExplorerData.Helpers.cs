/*
 * Builds the JSON-ready answers for the explorer web API. One part serves property browsing: it
 * returns distinct values for a view's property. Another reports the package state of each
 * document in a numbered collection. The rest fills a ViewOrDownloadDataResponse for downloading
 * or viewing: it checks permissions through ExplorerFacade, writes audit entries and picks a
 * viewer. Each path starts from the caller's ViewLayout and asks ExplorerFacade for data and
 * permissions. URL builders take their host part from GetExplorerRootUrl, and PrepareViewingData
 * sends each request on to one per-viewer helper.
 */
using FenveTor.EnterpriseService.CentralAdmin.Supports;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Contracts;
using FenveTor.EnterpriseService.Contracts.Configurations;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.EnterpriseService.Contracts.DataContracts.AuditTrail;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.EnterpriseService.Contracts.DataContracts.Tasks;
using FenveTor.Explorer.Common;
using FenveTor.Explorer.Common.BusinessObjects;
using FenveTor.Explorer.Common.BusinessObjects.Collections;
using FenveTor.Explorer.Common.BusinessObjects.Expressions;
using FenveTor.Explorer.Common.BusinessObjects.Items;
using FenveTor.Hyperion.Business.WebApi.Supports;
using FenveTor.Hyperion.Business.WebCache;
using FenveTor.Hyperion.Content;
using FenveTor.Hyperion.Supports;
using FenveTor.Hyperion.LocalDtos;
using FenveTor.Supports;
using FenveTor.SiteCache.Api.Client;
using FenveTor.SiteCache.Models.Services;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Web;
using ConfigurationManager = System.Configuration.ConfigurationManager;
using BinaryExpression = FenveTor.Explorer.Common.BusinessObjects.Expressions.BinaryExpression;

namespace FenveTor.Hyperion.Business.WebApi
{
  public partial class ExplorerData : ExplorerClientJsonServiceBase
  {
    /// <summary>
    /// Builds a filter from the caller's expression plus an optional text query and fetches
    /// distinct values for the view's mode. It returns an anonymous object with success, totalCount
    /// and raw_data, where raw_data holds one { value } entry per distinct value.
    /// </summary>
    private object LoadRawDistinctValues(ViewLayout view, string propertyName,
      string query, int start, int limit, Expression expression, string scopePrecondition, string collectionID, string useCacheIfPossible)
    {
      // Any non-empty string turns caching on, so even "false" enables it.
      var useCache = !string.IsNullOrEmpty(useCacheIfPossible);
      var propertyDefinitions = ExplorerFacade.GetPropertyDefinitions(view, view.Mode, false);
      // Matches the property name case-insensitively. If the view has no such property, pd is null
      // and the query text adds no filter.
      var pd = propertyDefinitions.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
      if (!string.IsNullOrEmpty(query) && pd != null)
      {
        // Boolean lists are filtered by equality. If TryParse fails it leaves false, so "True"
        // filters on true while "yes" filters on false.
        if (pd.DataType == DataType.BooleanList)
        {
          var blValue = false;
          bool.TryParse(query, out blValue);
          var containsExpression =
            Expression.Equal(new ParameterExpression(propertyName),
              new ConstantExpression(blValue));
          // Joins the new condition to any existing filter with And, so the caller's conditions
          // are kept.
          expression = (expression == null) ? containsExpression : Expression.And(expression, containsExpression);
        }
        else
        {
          // All other data types match the raw query text with a Contains condition.
          var containsExpression =
            Expression.Contains(new ParameterExpression(propertyName),
              new ConstantExpression(query));
          expression = (expression == null) ? containsExpression : Expression.And(expression, containsExpression);
        }
      }
      // Browsing preconditions are applied to the combined expression before the area-scope check
      // and the adjustment against the property definitions.
      view.HandlePropertyBrowsingPreCondition(expression);
      expression = ExplorerApplicationExtensions.CheckForAreaScopePresence(expression, scopePrecondition, view);
      ExplorerApplicationExtensions.AdjustExpression(expression, propertyDefinitions);
      // start and limit are passed by ref, so PreProcess may change the paging sent to the fetch
      // below. The handler it returns is passed to PostProcess to reshape the fetched values.
      var keywordContainsHandler = KeywordContainsHandler.PreProcess(pd, expression, ref start, ref limit);
      var result = (PropertyValueCollection)null;
      if (view.Mode == BusinessObjectCategory.ExplorerArea)
      {
        result = ExplorerFacade.GetDistinctAreaPropertyValues(view, useCache, expression, propertyName, start, limit);
      }
      else
      {
        var filterIdentifier = new InternalFilterIdentifier();

        // The as cast hands ProcessExpression null when the expression is not a BinaryExpression.
        InternalFilterIdentifier.ProcessExpression(expression as BinaryExpression, ref filterIdentifier);

        // Document views use the collection-aware document query. Every other mode that is not an
        // area goes through the object-tag query.
        if (view.Mode == BusinessObjectCategory.ExplorerDoc)
        {
          result = ExplorerFacade.GetDistinctDocValues(view, useCache, expression, collectionID, propertyName, start, limit);
        }
        else
        {
          result = ExplorerFacade.GetDistinctObjectTagPropertyValues(view, useCache, expression, collectionID, propertyName, start, limit);
        }
      }

      var rawData = new List<dynamic>();

      foreach (var pair in KeywordContainsHandler.PostProcess(keywordContainsHandler, result))
      {
        // A null value is sent as Json.NullValue.
        var value = Json.NullValue;
        if (pair != null)
        {
          // An empty string is sent as Json.EmptyStringValue rather than being formatted like
          // other strings.
          if (pair is string && (pair as string) == String.Empty)
            value = Json.EmptyStringValue;
          else if (pair is DateTime)
          {
            value = ((DateTime)pair).GetJsonShortDateString();
          }
          else if (pair is bool)
          {
            // Booleans are formatted with the current thread's culture.
            value = ((bool)pair).ToString(Thread.CurrentThread.CurrentCulture);
          }
          else
            value = pair.ToString().ToJsonString(false);
        }

        rawData.Add(new
        {
          value
        });
      }

      // totalCount comes from ActualRowCount and not from rawData.Count, so it can exceed the page
      // returned for the given start and limit.
      return new
      {
        success = true,
        totalCount = result.ActualRowCount,
        raw_data = rawData
      };
    }
    /// <summary>
    /// Maps each item ID in dc to an anonymous package-state object describing how that item stands
    /// in the collection. It returns null when collectionID is not an integer or the collection has
    /// no documents.
    /// </summary>
    private Dictionary<string, dynamic> CheckPackageStateForDocuments(ViewLayout view, DocumentCollection dc, string collectionID)
    {
      var cid = -1;
      if (!int.TryParse(collectionID, out cid))
      {
        return null;
      }

      var data = new Dictionary<string, dynamic>();

      // Only LastModified and Revision are loaded when a revision is fetched to read its label.
      var propertiesToLoad = new List<string>() { SystemProperty.LastModified.ToString(), SystemProperty.Revision.ToString() };

      var items = ExplorerFacade.CollectionsService().GetCollectionDocuments(view.RepositoryName, cid, null, dc);

      if (items == null || items.Count == 0)
      {
        return null;
      }

      foreach (var item in dc.Items)
      {
        dynamic packageState = new { failed = false };

        // item.ID is parsed to int for each comparison, so a non-numeric ID throws a
        // FormatException.
        var scItem = items.FirstOrDefault(p => p.ItemID == int.Parse(item.ID));

        if (scItem == null)
        {
          // Every item in dc must be found in the collection, otherwise the whole map is abandoned
          // with an exception.
          throw new Exception("Invalid item");
        }

        // A positive RevisionID marks the item as computed in the collection.
        if (scItem.RevisionID > 0)
        {
          var currentRevisionID = scItem.RevisionID;
          string currentRevisionLabel = "";
          // When the collection holds a different revision than the item's current one, that
          // revision is fetched to read its label. If it cannot be found, currentRevisionID is
          // reported as -1.
          if (currentRevisionID != int.Parse(item.RevisionID))
          {
            var checkedInDoc = ExplorerFacade.ExplorerService().GetDocumentRevision(view.RepositoryName, null, item.ID, scItem.RevisionID.ToString(), propertiesToLoad);

            if (checkedInDoc != null)
            {
              currentRevisionLabel = checkedInDoc.Properties.First(p => p.Name.Equals(SystemProperty.Revision.ToString())).Value + "";
            }
            else
            {
              currentRevisionID = -1;
            }
          }

          // First throws if the item was loaded without a LastModified property.
          var date = item.Properties.First(p => p.Name.Equals(SystemProperty.LastModified.ToString()));

          bool outOfDate = false;
          string modifiedDate = "";

          // outOfDate is computed only when both dates exist. For example, an export on 1 Jan and
          // a modification on 3 Jan make CompareTo negative, so outOfDate is true.
          if (date.Value != null && scItem.LastExported.HasValue)
          {
            outOfDate = scItem.LastExported.Value.CompareTo((DateTime)date.Value) < 0;
            modifiedDate = ((DateTime)date.Value).GetJsonShortDateString();
          }

          // partiallyComputed is true whenever the collection's revision differs from the item's
          // revision.
          packageState = new
          {
            computed = true,
            outOfDate = outOfDate,
            modifiedDate = modifiedDate,
            lastComputedDate = scItem.LastExported.HasValue ?  scItem.LastExported.Value.GetJsonShortDateString() : "",
            partiallyComputed = scItem.RevisionID != int.Parse(item.RevisionID),
            currentRevisionID = currentRevisionID,
            currentRevisionLabel = currentRevisionLabel,
            failed = scItem.Failed,
            comment = scItem.Comment
          };
        }
        else
        {
          //not computed -> no computed revision ID
          packageState = new
          {
            outOfDate = false,
            failed = scItem.Failed,
            comment = scItem.Comment,
          };
        }
        // Dictionary.Add throws if dc lists the same item ID twice.
        data.Add(item.ID, packageState);
      }

      return data;
    }

    private static string GetExplorerRootUrl()
    {
      var isIISExpress = false;
      var url = WebContextSupports.GetBaseURL(out isIISExpress);

      if (url.EndsWith("/"))
      {
        url = url.Substring(0, url.Length - 1);
      }

      if (isIISExpress && url.Contains("localhost"))
      {
        url = url.Replace("localhost", MachineName.GetLocalMachineName(true));
      }

      return url;
    }

    /// <summary>
    /// Resets the URL fields, then takes one of two paths. The download-control or batch path
    /// checks and audits every revision and builds a download-handler URL. The single-file path
    /// builds a direct content URL. A denied permission returns early with UserHasAccess false.
    /// </summary>
    private ViewOrDownloadDataResponse PrepareDownloadData(ViewLayout view, ViewOrDownloadDataResponse responseObject, ItemBase document, ContentItem ci, List<string> revisionIDs, ContentType requestedContentType, bool hasDownloadControl, bool forbidEditRedlines)
    {
      if (ci == null)
      {
        throw new ArgumentNullException("ci");
      }
      responseObject.UrlExplorerDnl = string.Empty;
      responseObject.UrlExplorerDnl_CMP = string.Empty;
      responseObject.RevisionFileName_CMP = string.Empty;
      responseObject.UrlExplorerHTTP = string.Empty;
      responseObject.UrlWebAccess = string.Empty;
      responseObject.WebAccessViewingAvailable = true;
      responseObject.AllowEditRedlines = view.EnableShowRedlines && !forbidEditRedlines;
      responseObject.ShowHotspots = view.EnableShowHotspots;

      // XOD content never uses the download-control URL, even when download control is present.
      var isXodResult = ci != null && ci.ContentDataType == ContentDataType.XodObject;

      // The batch path is taken for non-XOD content with download control, or whenever more than
      // one revision is requested.
      if ((hasDownloadControl && !isXodResult) || revisionIDs.Count > 1)
      {
        // All permissions are checked before any audit entry is written, so a single denied
        // revision leaves no audit trail for the others.
        for (int i = 0; i < revisionIDs.Count; i++)
        {
          if (!ExplorerFacade.RequestDocumentContentPermission(view, null, revisionIDs[i],
              ci == null ? ContentType.Native : ci.ContentType, true))
          {
            responseObject.UserHasAccess = false;
            return responseObject;
          }
        }

        for (int i = 0; i < revisionIDs.Count; i++)
        {
          // The audit action follows the requested content type, not the content item's own type.
          var auditAction = requestedContentType == ContentType.Rendition ? AuditActionType.DownloadRendition : AuditActionType.DownloadFile;
          ExplorerFacade.ExplorerService(view).Audit(view.RepositoryName, BusinessObjectCategory.ExplorerDoc, null, revisionIDs[i], auditAction);
        }

        // Zipping is used for several revisions that are not delivered through download control.
        // For example, 3 revisions with hasDownloadControl false give useZip true, and the URL
        // lands in UrlExplorerHTTP.
        bool useZip = revisionIDs.Count > 1 && (!hasDownloadControl || isXodResult);
        if (revisionIDs.Count <= 1 || ci != null)
        {
          var url = DnlHandler.FormatDnlHandlerUrl(GetExplorerRootUrl(), responseObject, ci.ContentType, ci.Name, view, revisionIDs, true, false, false, useZip, isXodResult);
          // The same URL goes to UrlExplorerDnl for download control and to UrlExplorerHTTP
          // otherwise, such as for XOD results.
          if (hasDownloadControl && !isXodResult)
          {
            responseObject.UrlExplorerDnl = url;
          }
          else
          {
            responseObject.UrlExplorerHTTP = url;
          }
        }
      }
      else
      {
        if (revisionIDs.Count > 1)
        {
          throw new Exception("Batch download requires download control.");
        }

        // The single-file path checks permission with the document ID, writes no audit entry, and
        // throws ArgumentOutOfRangeException if revisionIDs is empty.
        if (!ExplorerFacade.RequestDocumentContentPermission(view, document.ID, revisionIDs[0], ci == null ? ContentType.Native : ci.ContentType, true))
        {
          responseObject.UserHasAccess = false;
          return responseObject;
        }

        responseObject.UrlExplorerHTTP = DocumentContentHandler.FormatDocumentContentHandlerUrl(GetExplorerRootUrl(), view, ci);
      }

      // The site cache instance is attached only when a default one exists; otherwise the field
      // keeps whatever the caller set.
      var siteCacheInstance = SiteCacheApi.GetDefaultInstance();
      if (siteCacheInstance != null)
      {
        responseObject.SiteCacheInstance = siteCacheInstance;
      }


      return responseObject;
    }

    /// <summary>
    /// Builds a Web Access batch-download URL. The first revision supplies the import source and
    /// document name. Each later revision adds its Name as an object ID when it has content of the
    /// requested type.
    /// </summary>
    private ViewOrDownloadDataResponse PrepareDownloadFromWA(ViewLayout view, ViewOrDownloadDataResponse responseObject, ItemBase document, List<string> RevisionIDColl, ContentType requestedContentType, bool hasDownloadControl)
    {
      if (!hasDownloadControl)
      {
        throw new Exception("Download from Meridian Web Access requires download control.");
      }

      // An empty RevisionIDColl throws here.
      var revisionID = RevisionIDColl[0];
      responseObject.UrlExplorerDnl = string.Empty;
      responseObject.UrlExplorerDnl_CMP = string.Empty;
      responseObject.RevisionFileName_CMP = string.Empty;
      responseObject.UrlExplorerHTTP = string.Empty;
      responseObject.UrlWebAccess = string.Empty;
      responseObject.WebAccessViewingAvailable = true;

      var propertiesToLoad = new List<string>();
      propertiesToLoad.AddIfNotPresent(SystemProperty.Name);
      propertiesToLoad.AddIfNotPresent(SystemProperty.ImportSourceName);
      var revision = ExplorerFacade.GetDocumentRevision(view, string.Empty, revisionID, propertiesToLoad);
      var winStationUri = string.Empty;
      var objectID = string.Empty;
      var documentName = string.Empty;
      ImportSource importSource = null;
      responseObject.ObjectIDs = new List<string>();
      if (revision != null)
      {
        documentName = revision.Name;
        winStationUri = revision.GetPropertyValueString(SystemProperty.ImportSourceName);
        objectID = revision.GetPropertyValueString(SystemProperty.Name);

        // The import source is looked up only when both the import source name and the Name
        // property are present; otherwise no Web Access URL can be built.
        if (!string.IsNullOrEmpty(winStationUri) && !string.IsNullOrEmpty(objectID))
        {
          importSource = ExplorerFacade.GetImportSource(view, winStationUri);
          responseObject.ObjectIDs.Add(objectID);
        }
      }
      // Starts at 1 because the first revision was handled above. Later revisions use the first
      // revision's import source, and only their Name property is read.
      for (int i = 1; i < RevisionIDColl.Count; i++)
      {
        var revisionDoc = ExplorerFacade.GetDocumentRevision(view, string.Empty, RevisionIDColl[i],
          propertiesToLoad);
        if (
          revisionDoc != null &&
          ExplorerFacade.GetDocumentRevisionContentItemForView(view, revisionDoc.ID,
            revisionDoc.RevisionID, requestedContentType, string.Empty, true) != null)
        {
          objectID = revisionDoc.GetPropertyValueString(SystemProperty.Name);
          responseObject.ObjectIDs.Add(objectID);
        }
      }

      // When no import source was found, WebAccessViewingAvailable is set false even if later
      // revisions added object IDs.
      if (importSource != null && responseObject.ObjectIDs.Count > 0)
      {
        // The placeholders are filled in order: Web Access root, URL-encoded first object ID, Web
        // Access ID, then URL-encoded document name.
        string waParameterTemplate = "{0}/?InvokeCommand&BatchDownload=1&oid={1}&vault={2}&workarea=Main_Area&view=Explorer&moment=&version=&filename={3}&cmd=Download&for-explorer=1";
        if (requestedContentType == ContentType.Rendition)
          waParameterTemplate += "&rend-view=1";

        responseObject.UrlWebAccess = string.Format(
          waParameterTemplate,
          importSource.WebAccessRoot, HttpUtility.UrlEncode(responseObject.ObjectIDs[0]), importSource.WebAccessID, HttpUtility.UrlEncode(documentName));
      }
      else
        responseObject.WebAccessViewingAvailable = false;

      return responseObject;
    }
    /// <summary>
    /// Opens a configuration client for each call and disposes it once the settings are read.
    /// </summary>
    private static PdfTronViewerSettings GetPdfTronViewerSettings()
    {
      using (var client = ProxyFacade.GetConfigurationClientContract())
      {
        return client.Client.GetPdfTronViewerSettings();
      }
    }
    /// <summary>
    /// Resets all URL and applet fields and sets viewer defaults. It then picks a viewer in this
    /// order: Web Access, Comb content (Forge), PDF with PDFTron or Adobe, IFC with PDFTron 3D,
    /// AMViewX, and finally no viewer.
    /// </summary>
    private ViewOrDownloadDataResponse PrepareViewingData(ViewLayout view, ViewOrDownloadDataResponse responseObject, Document document, ContentItem contentItem, string compareToRevisionID, string compareToRevisionFileName, ContentType requestedContentType, bool isAMViewXInstalled, bool fUseSpecialPDFViewer, bool useWebAccess, bool isFeedbackPage, bool isCommentsDialog, bool forbidEditRedlines, ItemBase compareDocument)
    {
      var fileName = contentItem.Name;

      responseObject.UrlExplorerDnl = string.Empty;
      responseObject.UrlExplorerDnl_CMP = string.Empty;
      responseObject.RevisionFileName_CMP = string.Empty;
      responseObject.UrlExplorerHTTP = string.Empty;
      responseObject.UrlWebAccess = string.Empty;
      responseObject.UrlSbvApplet = string.Empty;
      responseObject.SbvAppletParam_FILENAME_INT = string.Empty;
      responseObject.SbvAppletParam_JVUESERVER = string.Empty;
      responseObject.SbvAppletParam_DMS_INT = string.Empty;
      responseObject.SbvAppletParam_BLUE_PRINT_WS = string.Empty;
      responseObject.SbvAppletParam_FILENAME_CMP = string.Empty;
      responseObject.CompareDocument = compareDocument != null ? compareDocument.Name : string.Empty;

      responseObject.ViewerAvailable = true;
      responseObject.ViewerType = ViewerType.Meridian;
      responseObject.ShowRedlines = view.EnableShowRedlines;
      responseObject.AllowEditRedlines = !forbidEditRedlines;
      responseObject.ShowHotspots = view.EnableShowHotspots;
      // Draft printing needs both the view setting and the web configuration flag.
      responseObject.EnableDraftPrint = view.EnableDraftPrint && WebConfigDto.Current.EnableDraftPrint;

      if (useWebAccess)
      {
        return PrepareViewingData_WebAccess(view, responseObject, document, fileName, isAMViewXInstalled);
      }

      responseObject.WebAccessViewingAvailable = true;

      // Comb content goes to Forge and is marked as not comparable.
      if (contentItem.ContentDataType == ContentDataType.Comb)
      {
        responseObject.Compareable = false;
        return PrepareViewingData_Forge(view, responseObject, contentItem, compareToRevisionID, document);
      }
      else if (fileName.ToUpper().TrimEnd().EndsWith(".PDF") & fUseSpecialPDFViewer && WebConfigDto.Current.EnablePDFTronViewer)
      {
        // Reached only for names ending in .PDF (upper-cased, trailing spaces trimmed) when
        // fUseSpecialPDFViewer and PDFTron are both enabled.
        var settings = GetPdfTronViewerSettings();
        var enablePdfTronXod = settings.EnableXOD;

        // With XOD enabled the XOD rendition is loaded; otherwise the regular content item for the
        // view is loaded.
        var xodCI = enablePdfTronXod ?
          Hyperion.Business.ExplorerFacade.GetXODContentItem(view, contentItem.RevisionID, contentItem.ContentType) :
          Hyperion.Business.ExplorerFacade.GetDocumentRevisionContentItemForView(view, string.Empty, contentItem.RevisionID,
          contentItem.ContentType);

        if (xodCI != null)
        {
          // The loaded item takes the original ID and RevisionID so the viewer refers to the
          // requested item.
          xodCI.ID = contentItem.ID;
          xodCI.RevisionID = contentItem.RevisionID;
          return PrepareViewingData_PDFTron(view, responseObject, isFeedbackPage, isCommentsDialog, xodCI, compareToRevisionID, document, enablePdfTronXod, settings.HotspotsStyles.Thickness, settings.HotspotsStyles.Opacity, settings.HotspotsStyles.Color, settings.HotspotsStyles.HoverColor);
        }
        else
        {
          // Without a loadable item, Adobe is used only if enabled. Otherwise control falls
          // through to the AMViewX check.
          if (WebConfigDto.Current.EnableAdobeViewer)
          {
            return PrepareViewingData_Adobe(view, responseObject, contentItem);
          }
        }
      }
      else if (fileName.ToUpper().TrimEnd().EndsWith(".IFC") & fUseSpecialPDFViewer)
      {
        UserPreferences.Load();
        // IFC files use PDFTron 3D only when PDFTron is enabled and a content item loads;
        // otherwise control falls through.
        if (WebConfigDto.Current.EnablePDFTronViewer)
        {
          var settings = GetPdfTronViewerSettings();
          var xodCI = Hyperion.Business.ExplorerFacade.GetDocumentRevisionContentItemForView(view, string.Empty,
            contentItem.RevisionID, contentItem.ContentType);
          if (xodCI != null)
          {
            xodCI.ID = contentItem.ID;
            xodCI.RevisionID = contentItem.RevisionID;
            return PrepareViewingData_PDFTron3D(view, responseObject, isFeedbackPage, xodCI, document, settings.HotspotsStyles);
          }
        }
      }

      // Any request not handled above ends here: AMViewX if installed, else a response marked as
      // having no viewer.
      if (isAMViewXInstalled)
      {
        return PrepareViewingData_AMViewX(view, responseObject, contentItem, isFeedbackPage, isCommentsDialog, compareToRevisionID, compareToRevisionFileName);
      }
      else
      {
        responseObject.ViewerAvailable = false;
        // With no viewer, ViewHotspots is taken from the user's stored preferences.
        responseObject.ViewHotspots = UserPreferences.Load().ViewHotspots;
        return responseObject;
      }
    }
    private static ViewOrDownloadDataResponse PrepareViewingData_Adobe(ViewLayout view, ViewOrDownloadDataResponse responseObject,
      ContentItem contentItem)
    {
      responseObject.ViewerType = ViewerType.AdobePdf;
      // Adobe viewing uses a plain content-item handler URL built on the explorer root.
      responseObject.UrlExplorerHTTP = ContentItemHandler.FormatContentItemHandlerUrl(GetExplorerRootUrl(), view, contentItem, false, false);
      return responseObject;
    }

    /// <summary>
    /// Forge viewing only sets the viewer type and passes the content item's name in
    /// SbvAppletParam_FILENAME_INT.
    /// </summary>
    private static ViewOrDownloadDataResponse PrepareViewingData_Forge(ViewLayout view, ViewOrDownloadDataResponse responseObject, ContentItem ci, string compareToRevisionID, Document ibDoc)
    {
      responseObject.ViewerType = ViewerType.Forge;
      responseObject.SbvAppletParam_FILENAME_INT = ci.Name;

      return responseObject;
    }



  }
}
