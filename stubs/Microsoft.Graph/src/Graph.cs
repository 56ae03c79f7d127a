// Stand-in for Microsoft.Graph 4.x (its Microsoft.Graph.Core 2.x is not served): the request-builder members that the project calls, sending real GET requests to the directory REST endpoint set in appSettings "MicrosoftGraphBaseUrl" (default http://127.0.0.1/v1.0).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

namespace Microsoft.Graph
{
    public interface IAuthenticationProvider
    {
        Task AuthenticateRequestAsync(HttpRequestMessage request);
    }

    public delegate Task AuthenticateRequestAsyncDelegate(HttpRequestMessage request);

    public partial class DelegateAuthenticationProvider : IAuthenticationProvider
    {
        private readonly AuthenticateRequestAsyncDelegate _authenticate;

        public DelegateAuthenticationProvider(AuthenticateRequestAsyncDelegate authenticateRequestAsyncDelegate)
        {
            _authenticate = authenticateRequestAsyncDelegate;
        }

        public Task AuthenticateRequestAsync(HttpRequestMessage request)
        {
            return _authenticate == null ? Task.FromResult(0) : _authenticate(request);
        }
    }

    public enum GraphErrorCode
    {
        AuthenticationFailure,
        GeneralException,
        InvalidRequest
    }

    public partial class Error
    {
        public string Code { get; set; }
        public string Message { get; set; }
    }

    public partial class ServiceException : Exception
    {
        public ServiceException(Error error, Exception innerException = null)
            : base(error == null ? null : error.Code + ": " + error.Message, innerException)
        {
            Error = error;
        }

        public Error Error { get; private set; }
    }

    public partial class DirectoryObject
    {
        public string Id { get; set; }
    }

    public partial class Group : DirectoryObject
    {
        public string DisplayName { get; set; }
    }

    public partial class User : DirectoryObject
    {
        public string AboutMe { get; set; }
        public string City { get; set; }
        public string CompanyName { get; set; }
        public string Country { get; set; }
        public string Department { get; set; }
        public string DisplayName { get; set; }
        public string JobTitle { get; set; }
        public string Mail { get; set; }
        public string PostalCode { get; set; }
        public string State { get; set; }
        public string StreetAddress { get; set; }
        public string UserPrincipalName { get; set; }
    }

    public partial class GraphServiceClient
    {
        private static readonly HttpClient Http = new HttpClient();

        public GraphServiceClient(IAuthenticationProvider authenticationProvider)
        {
            AuthenticationProvider = authenticationProvider;
            BaseUrl = (ConfigurationManager.AppSettings["MicrosoftGraphBaseUrl"] ?? "http://127.0.0.1/v1.0").TrimEnd('/');
        }

        public IAuthenticationProvider AuthenticationProvider { get; private set; }

        public string BaseUrl { get; private set; }

        public GroupsCollectionRequestBuilder Groups
        {
            get { return new GroupsCollectionRequestBuilder(this, BaseUrl + "/groups"); }
        }

        internal async Task<Dictionary<string, object>> GetJsonAsync(string url)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                await AuthenticationProvider.AuthenticateRequestAsync(request).ConfigureAwait(false);
                using (var response = await Http.SendAsync(request).ConfigureAwait(false))
                {
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        // Microsoft.Graph reads the error code and message out of the JSON error
                        // object in the response body. This stub instead puts the numeric HTTP
                        // status in Code and the whole raw body in Message.
                        throw new ServiceException(new Error { Code = ((int)response.StatusCode).ToString(), Message = body });
                    }
                    return new JavaScriptSerializer { MaxJsonLength = int.MaxValue }.Deserialize<Dictionary<string, object>>(body);
                }
            }
        }
    }

    public partial class GroupsCollectionRequestBuilder
    {
        private readonly GraphServiceClient _client;
        private readonly string _url;

        internal GroupsCollectionRequestBuilder(GraphServiceClient client, string url)
        {
            _client = client;
            _url = url;
        }

        public GroupRequestBuilder this[string id]
        {
            get { return new GroupRequestBuilder(_client, _url + "/" + Uri.EscapeDataString(id)); }
        }

        public CollectionRequest<Group> Request()
        {
            return new CollectionRequest<Group>(_client, _url);
        }
    }

    public partial class GroupRequestBuilder
    {
        private readonly GraphServiceClient _client;
        private readonly string _url;

        internal GroupRequestBuilder(GraphServiceClient client, string url)
        {
            _client = client;
            _url = url;
        }

        public MembersCollectionRequestBuilder Members
        {
            get { return new MembersCollectionRequestBuilder(_client, _url + "/members"); }
        }
    }

    public partial class MembersCollectionRequestBuilder
    {
        private readonly GraphServiceClient _client;
        private readonly string _url;

        internal MembersCollectionRequestBuilder(GraphServiceClient client, string url)
        {
            _client = client;
            _url = url;
        }

        public CollectionRequest<DirectoryObject> Request()
        {
            return new CollectionRequest<DirectoryObject>(_client, _url);
        }
    }

    /// <summary>
    /// A GET of one page of a collection; $filter, $top and $select go into the query string.
    /// </summary>
    public partial class CollectionRequest<T> where T : DirectoryObject
    {
        private readonly GraphServiceClient _client;
        private readonly string _url;
        private readonly List<KeyValuePair<string, string>> _query = new List<KeyValuePair<string, string>>();

        internal CollectionRequest(GraphServiceClient client, string url)
        {
            _client = client;
            _url = url;
        }

        public CollectionRequest<T> Filter(string value)
        {
            _query.Add(new KeyValuePair<string, string>("$filter", value));
            return this;
        }

        public CollectionRequest<T> Top(int value)
        {
            _query.Add(new KeyValuePair<string, string>("$top", value.ToString()));
            return this;
        }

        public CollectionRequest<T> Select(string value)
        {
            _query.Add(new KeyValuePair<string, string>("$select", value));
            return this;
        }

        public async Task<CollectionPage<T>> GetAsync()
        {
            string url = _query.Count == 0 ? _url
                : _url + (_url.Contains("?") ? "&" : "?") + string.Join("&", _query.Select(q => q.Key + "=" + Uri.EscapeDataString(q.Value)));
            var json = await _client.GetJsonAsync(url).ConfigureAwait(false);

            var page = new CollectionPage<T>();
            object items;
            if (json.TryGetValue("value", out items) && items is System.Collections.IEnumerable)
            {
                foreach (var item in ((System.Collections.IEnumerable)items).OfType<Dictionary<string, object>>())
                {
                    page.Add((T)ToEntity(item));
                }
            }
            object next;
            if (json.TryGetValue("@odata.nextLink", out next) && next is string)
            {
                page.NextPageRequest = new CollectionRequest<T>(_client, (string)next);
            }
            return page;
        }

        /// <summary>
        /// Members come back as users or groups, told apart by "@odata.type".
        /// </summary>
        private static DirectoryObject ToEntity(Dictionary<string, object> item)
        {
            object odataType;
            item.TryGetValue("@odata.type", out odataType);
            DirectoryObject entity;
            // Other @odata.type values, such as devices or service principals, become a plain
            // DirectoryObject with only Id here. Microsoft.Graph builds its own typed class for
            // each of them.
            if ("#microsoft.graph.user".Equals(odataType))
                entity = new User();
            else if ("#microsoft.graph.group".Equals(odataType) || typeof(T) == typeof(Group))
                entity = new Group();
            else
                entity = new DirectoryObject();

            // Only the public properties declared on these stub classes are filled, each from the
            // JSON key of the same name, ignoring case. Microsoft.Graph also keeps keys that map
            // to no property in AdditionalData, but this stub drops them.
            foreach (var property in entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var pair = item.FirstOrDefault(p => string.Equals(p.Key, property.Name, StringComparison.OrdinalIgnoreCase));
                if (pair.Key != null && pair.Value != null)
                {
                    property.SetValue(entity, Convert.ToString(pair.Value));
                }
            }
            return entity;
        }
    }

    public partial class CollectionPage<T> : List<T> where T : DirectoryObject
    {
        public CollectionRequest<T> NextPageRequest { get; internal set; }
    }
}
