using FenveTor.ExplorerServer;
using System;
using System.IO;
using System.Web;

namespace FenveTor.Hyperion.Content
{
    /// <summary>
    ///     Responds to the loading of resource items.
    /// </summary>
    public class UserResHandler : Abstracts.BCHandlerBase, IHttpHandler
    {
        /// <summary>
        ///     Processes the HttpRequest.
        /// </summary>
        protected override void ProcessRequestCore(HttpContext context)
        {
            try
            {
                //Get the query string
                int resId = 0;
                // resId stays 0 when ID is absent or not a number. Only the resource branch uses
                // it.
                if (!string.IsNullOrWhiteSpace(Abstracts.BCHandlerBase.GetContextQueryString(Abstracts.QueryString.ID)))
                    int.TryParse(Abstracts.BCHandlerBase.GetContextQueryString(Abstracts.QueryString.ID), out resId);

                //Get the image data
                byte[] bytes = null;
                string requestName = string.Empty;
                // Only the first query key present decides the source, checked in this order; a
                // request with none of them loads a user resource by resId.
                if (Abstracts.BCHandlerBase.HasContextQueryString(Abstracts.QueryString.ImportProfile))
                {
                    //Import Profile (Excel) template
                    int importProfileID = -1;
                    int.TryParse(Abstracts.BCHandlerBase.GetContextQueryString(Abstracts.QueryString.ImportProfile), out importProfileID);
                    // A missing, unparsable or non-positive ID leaves bytes null and requestName
                    // empty, so the response is sent with no body.
                    if (importProfileID > 0)
                        bytes = new Business.WebApi.ImportPackagesApi().LoadImportProfileTemplate(importProfileID, out requestName);
                }
                else if (Abstracts.BCHandlerBase.HasContextQueryString(Abstracts.QueryString.ImportPackage))
                {
                    //Import package Manifest
                    int importPackageID = -1;
                    int.TryParse(Abstracts.BCHandlerBase.GetContextQueryString(Abstracts.QueryString.ImportPackage), out importPackageID);
                    if (importPackageID > 0)
                        bytes = new Business.WebApi.ImportPackagesApi().LoadImportPackageManifest(importPackageID, out requestName);
                }
                else if (Abstracts.BCHandlerBase.HasContextQueryString(Abstracts.QueryString.ExportManifest))
                {
                    //Export Manifest
                    string viewId = Abstracts.BCHandlerBase.GetContextQueryString(Abstracts.QueryString.ViewID);

                    int packageDefID = -1;
                    int.TryParse(Abstracts.BCHandlerBase.GetContextQueryString(Abstracts.QueryString.ExportManifest), out packageDefID);
                    if (packageDefID > 0)
                        bytes = new Business.WebApi.CollectionsApi().LoadPackageManifest(viewId, packageDefID, out requestName);
                }
                else
                {
                    //Load a resource
                    if (Abstracts.BCHandlerBase.GetContextQueryString(Abstracts.QueryString.ContType) != null)
                        requestName = DaldeVik.Application.GetUserResource(resId).Name;
                    else
                        requestName = string.Format("{0}_{1}", Guid.NewGuid().ToString("N").Substring(1, 6), "_Res.png");
                    bytes = DaldeVik.Application.GetUserResourceBytes(resId);
                }
                // The extension sets ContentType: ".png" loses its dot and becomes "image/png". A
                // name without an extension gives an empty subtype.
                var extension = Path.GetExtension(requestName);
                if (!string.IsNullOrEmpty(extension))
                    extension = extension.Substring(1);
                context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
                context.Response.Cache.SetMaxAge(new TimeSpan(0, 0, 20));
                context.Response.ClearContent();
                context.Response.ClearHeaders();
                context.Response.ContentType = string.Format("image/{0}", extension);
                context.Response.Buffer = true;
                // The name is path-encoded before it goes into the header, so "My file.png"
                // becomes "My%20file.png".
                requestName = HttpUtility.UrlPathEncode(requestName);
                context.Response.AddHeader("content-disposition", string.Format("inline; filename={0}", requestName));
                // Null bytes are reported as length 0 and nothing is written, so the header always
                // matches the body.
                int valueLength = (bytes != null)? bytes.Length : 0;
                context.Response.AddHeader("Content-Length", valueLength.ToString());
                HttpResponse r = HttpContext.Current.Response;
                // Nothing is written to a client that has already disconnected.
                if (r.IsClientConnected)
                {
                    if (valueLength > 0)
                        r.OutputStream.Write(bytes, 0, valueLength);
                    r.Flush();
                }
            }
            catch (Exception ex)
            {
                LogFacade.WriteError(ex, Logging.LogCategory.Web);
                // The error is logged and then rethrown, so the caller still sees it.
                throw;
            }
        }
    }
}
