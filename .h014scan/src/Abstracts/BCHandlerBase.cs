namespace FenveTor.Hyperion.Abstracts
{
    using System;
    using System.Linq;
    using System.Security;
    using System.Web;
    using Explorer.Common.Localizations;
    using Supports;


    /// <summary>
    /// Provides the Base HttpHandler for Hyperion project that handles request based from
    /// <see cref="IHttpHandler"/> in ASP.NET.
    /// </summary>
    public abstract class BCHandlerBase : IHttpHandler
    {
        /// <summary>
        /// Encodes a string to support unknown characters within a URL in html5.
        /// Replaces the following characters % &amp; +
        /// Note, if we don't escape, we'll get a 400 error in IE10 url with special characters.
        /// </summary>
        /// <param name="routeString">The route string to be encoded</param>
        /// <returns>The encoded string value</returns>
        public static string EscapeRouteString(string routeString)
        {
            // Null input returns null. None of the replacement tokens contains %, & or +, so the
            // order of the replacements does not matter. Example: "a&b+c" becomes "a~0x26b~0x2Bc".
            var routeStringToReturn = routeString
                ?.Replace("%", "~0x25")
                ?.Replace("&", "~0x26")
                ?.Replace("+", "~0x2B");

            return routeStringToReturn;
        }

        /// <summary>
        /// Returns a value indicating whether the handler class is reusable.
        /// </summary>
        public bool IsReusable { get { return false; } }

        /// <summary>
        /// Determines whether the user is authenticated and call the ProcessRequestCore.
        /// Otherwise, throws an exception.
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            // If not authenticated, throw exception.
            if (!SecurityUtils.IsUserAuthenticated())
            {
                // Thrown before ProcessRequestCore, so derived handlers never run for users who
                // are not signed in.
                throw new SecurityException(ExplorerClientErrorCodes.ERR_NOTAUTHENTICATED);
            }

            // Call processing core.
            this.ProcessRequestCore(context);
        }

        /// <summary>
        /// When overridden, provides the processing logic for client request.
        /// </summary>
        /// <param name="context"></param>
        protected abstract void ProcessRequestCore(HttpContext context);

        public class QueryStrings
        {
            public static string ViewID => GetContextQueryString(QueryString.ViewID);

            // This has been changed to match with ECM-36752
            public static string ViewInternalIDEx => BCHandlerBase.GetContextQueryString(QueryString.ViewID)
                                                                  .ToServerViewRepresentation();

            public static string RevisionID => GetContextQueryString(QueryString.RevID);

            public static string DocumentID => GetContextQueryString(QueryString.DocID);

            public static string ContentType => GetContextQueryString(QueryString.CT);

            public static string HybridPartName => GetContextQueryString(QueryString.PartName);

            public static bool RenditionWithRedlines => GetContextQueryString(QueryString.RenditionWithRedlines) == "1";

            public static bool IsCommentsDialog
            {
                get
                {
                    // Reads Request.Params rather than the query string alone, so a form value
                    // with this name also counts. The value is decoded first.
                    var rdln = GetContextRequestParam(QueryString.rdln);
                    return "edit".Equals(rdln, StringComparison.OrdinalIgnoreCase);
                }
            }
            public static bool ShowMeridianRedlines => "1" == GetContextRequestParam(QueryString.meridianrdln);

            /// <summary>
            /// Matches the text anywhere in arguments as a substring, not as a parsed key and
            /// value. Null arguments are not guarded.
            /// </summary>
            public static bool IsCommentsDialogEx(string arguments) => arguments.Contains(QueryString.rdln + "=edit", StringComparison.OrdinalIgnoreCase);
            public static bool IsFeedbackPageEx(string arguments) => arguments.Contains(QueryString.meridianrdln + "=1", StringComparison.OrdinalIgnoreCase);

            /// <summary>
            /// Feedback mode takes precedence over comments, and comments over view. Returns
            /// string.Empty when none apply, with no leading separator.
            /// </summary>
            public static string GetRedlineMode(bool isFeedbackPage, bool isCommentsDialog, bool showRedlines)
            {
                if (isFeedbackPage)
                    return QueryString.meridianrdln + "=1";

                if (isCommentsDialog)
                    return QueryString.rdln + "=edit";

                if (showRedlines)
                    return QueryString.rdln + "=view";

                return string.Empty;
            }
            /// <summary>
            /// Any non-empty value turns hot spots on, including "0".
            /// </summary>
            public static bool ShowHotSpots => (!string.IsNullOrEmpty(GetContextQueryString(QueryString.hotsp)));

            public static bool UseLatest => (!string.IsNullOrEmpty(GetContextQueryString(QueryString.IsLatest)));

            public static string ExecutionID => GetContextQueryString(QueryString.ExecID);

            public static int Width
            {
                get
                {
                    var width = GetContextQueryString(QueryString.Width);
                    int widthInInt;
                    if (!int.TryParse(width, out widthInInt))
                    {
                        // A missing or non-numeric width falls back to 32. Zero and negative
                        // numbers pass through unchanged.
                        widthInInt = 32;
                    }
                    return widthInInt;
                }
            }

            public static int Height
            {
                get
                {
                    var width = GetContextQueryString(QueryString.Height);
                    int widthInInt;
                    if (!int.TryParse(width, out widthInInt))
                    {
                        // Same fallback of 32 as Width.
                        widthInInt = 32;
                    }
                    return widthInInt;
                }
            }
        }

        public static string GetContextRequestParam(QueryString queryString) => GetContextRequestParam(queryString.ToString());

        public static string GetContextRequestParam(string paramName)
        {
            var value = HttpContext.Current.Request.Params[paramName];

            if (!string.IsNullOrWhiteSpace(value))
            {
                // Only values with visible text are decoded. A missing parameter stays null,
                // unlike GetContextQueryString, which returns string.Empty.
                value = value.Replace("■BC_gt;", ">")
                 .Replace("■BC_lt;", "<")
                 .Replace("■BC_amp;", "&");
            }

            return value;
        }

        public static string GetContextQueryString(QueryString queryString)
        {
            var retVal = HttpContext.Current.Request.QueryString[queryString.ToString()];

            // Never returns null, so callers can chain string methods on the result without a null
            // check.
            return string.IsNullOrEmpty(retVal) ? string.Empty : retVal;
        }

        public static bool HasContextQueryString(QueryString queryString) => !String.IsNullOrEmpty(GetContextQueryString(queryString));

        /// <summary>
        /// The value is trimmed but not URL-encoded. Example: ("v.ashx", Width, " 64 ") gives
        /// "v.ashx?Width=64".
        /// </summary>
        public static string AppendQueryString(string url, QueryString type, string value) => url.Contains('?')
                                                                                        ? $"{url}&{type.ToString()}={value.Trim()}"
                                                                                        : $"{url}?{type.ToString()}={value.Trim()}";
        public static string AppendQueryString(string url, QueryString type, int value) => AppendQueryString(url, type, value.ToString());
    }
}
