using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Web;

namespace FenveTor.Hyperion.Supports
{
    /// <summary>
    ///     Adding this attribute to a controller method makes the method to be under CSRF security.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class CSRFProtectedAttribute : Attribute
    {
    }

    /// <summary>
    /// In-memory anti-forgery tokens, one per user id. A new token replaces the old one, and the
    /// map is lost when the app domain restarts.
    /// </summary>
    public class CSRF
    {
        #region Constants

        /// <summary>
        /// In minutes. Taken from appSetting CSRFTokenExpireTime when it is a positive integer,
        /// otherwise 60.
        /// </summary>
        private static readonly int TokenExpirationTime;

        #endregion

        #region Properties

        public static readonly string RequestHeaderKey;
        public static readonly string ResponseHeaderKey;

        /// <summary>
        ///     Retrives the user id which has the session.
        /// </summary>
        private static string User
        {
            get
            {
                // User ids of 0 or below give an empty string, which SetToken ignores, so requests
                // with no user never get a stored token.
                var uid = SecurityUtils.UserID;
                if(uid <= 0)
                {
                    return string.Empty;
                }

                return uid.ToString();
            }
        }

        #endregion

        #region Fields

        private static readonly ConcurrentDictionary<string, MapItem> UserTokenMap;

        #endregion

        #region Constructors

        static CSRF()
        {
            RequestHeaderKey = "X-CSRF-Token";
            // The same header name is used for requests and responses.
            ResponseHeaderKey = RequestHeaderKey;

            UserTokenMap = new ConcurrentDictionary<string, MapItem>();
            int tokenExpirationTime;
            if (
                int.TryParse(ConfigurationManager.AppSettings.Get("CSRFTokenExpireTime"), out tokenExpirationTime) &&
                tokenExpirationTime > 0)
            {
                TokenExpirationTime = tokenExpirationTime;
            }
            else
            {
                TokenExpirationTime = 60; //* In minute. The value is the default
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Determines if the token is expired based on the time when it was created.
        /// </summary>
        /// <param name="mapItem"></param>
        /// <returns></returns>
        private static bool IsExpired(MapItem mapItem)
        {
            // Measured from issue time, not last use. With 60, a token issued at 10:00 still
            // passes at 11:00 and fails after it.
            var tokenLifeTime = DateTime.Now.Subtract(mapItem.TimeAdded).TotalMinutes;
            return tokenLifeTime > TokenExpirationTime;
        }

        /// <summary>
        ///     Issues a new token which is associated with the active session or a specific user.
        /// </summary>
        /// <param name="userId">
        ///     The id of the user to associate with the token. This parameter is optional.
        ///     Specify only of the new token have to be assosiated with a different user rather than the one which the session
        ///     belongs to.
        /// </param>
        /// <returns>New generated token</returns>
        public static string IssueNewTokenForUser(string userId = null)
        {
            var token = GenerateToken();
            if (!String.IsNullOrEmpty(userId))
            {
                SetToken(token, userId);
            }
            else
            {
                SetToken(token);
            }

            return token;
        }

        /// <summary>
        ///     Assign the new token to the active session user.
        /// </summary>
        /// <param name="token"></param>
        private static void SetToken(string token)
        {
            SetToken(token, User);
        }

        /// <summary>
        ///     Assign the new token to a specific active user.
        /// </summary>
        /// <param name="token"></param>
        /// <param name="userId"></param>
        private static void SetToken(string token, string userId)
        {
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(token))
            {
                return;
            }
            // Replaces any earlier token, so a token that was handed out before stops validating
            // at once.
            UserTokenMap[userId] = new MapItem { Token = token, TimeAdded = DateTime.Now };
        }

        /// <summary>
        ///     Retrieve the token that is asscoaited with the active session.
        /// </summary>
        /// <returns></returns>
        public static string GetToken()
        {
            return GetToken(User);
        }

        /// <summary>
        ///     Retrieve the token that is asscoaited with a specific user.
        /// </summary>
        /// <returns></returns>
        public static string GetToken(string userId)
        {
            MapItem mapItem;
            // userId must not be null, because ConcurrentDictionary throws on a null key; User
            // returns empty instead.
            if (UserTokenMap.TryGetValue(userId, out mapItem))
            {
                if (IsExpired(mapItem))
                {
                    // The caller still gets empty, so a request that carries the old token fails.
                    // SetTokenForResponse then sees empty and issues another token over this one.
                    IssueNewTokenForUser(userId);
                    return string.Empty;
                }
                else
                {
                    return mapItem.Token;
                }
            }

            return string.Empty;
        }

        /// <summary>
        ///     Generates a new token.
        /// </summary>
        /// <returns></returns>
        private static string GenerateToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        ///     Validates request with a user token.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool ValidateRequest(HttpContext context)
        {
            var sessionToken = GetToken();
            var requestToken = context.Request.Headers.Get(RequestHeaderKey);
            if (string.IsNullOrEmpty(requestToken))
            {
                // The form field with the header's name is the fallback when the header is absent.
                requestToken = context.Request.Form.Get(RequestHeaderKey);
            }

            return ValidateTokens(requestToken, sessionToken);
        }

        /// <summary>
        ///     Append the response with the user toke.
        /// </summary>
        /// <param name="context"></param>
        public static void SetTokenForResponse(HttpContext context, bool issueNewToken = false)
        {
            var sessionToken = GetToken();
            if (issueNewToken || string.IsNullOrEmpty(sessionToken))
            {
                // The assignment makes the stored token and the sent token the same value. With no
                // user it is sent but not stored.
                SetToken(sessionToken = GenerateToken());
            }
            context.Response.AppendHeader(ResponseHeaderKey, sessionToken);
        }

        public static bool ValidateTokens(string token1, string token2)
        {
            try
            {
                // Null, empty or malformed input returns false instead of throwing. Guid.Parse
                // accepts several formats, so "N" and hyphenated forms of one GUID match.
                return ValidateTokens(Guid.Parse(token1), Guid.Parse(token2));
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        ///     Validates the token is the same as the active session token.
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public static bool ValidateTokens(Guid token1, Guid token2)
        {
            if (!Guid.Empty.Equals(token1) && !Guid.Empty.Equals(token2))
            {
                return System.Object.Equals(token1, token2);
            }

            return false;
        }

        #endregion

        #region Inner Classes

        /// <summary>
        /// Replaced whole on every issue; never changed in place.
        /// </summary>
        private struct MapItem
        {
            #region Fields

            public string Token;
            public DateTime TimeAdded;

            #endregion
        }

        #endregion
    }
}
