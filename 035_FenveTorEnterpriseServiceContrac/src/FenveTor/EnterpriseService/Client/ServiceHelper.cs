/*
 * LocalBces holds optional local connection settings read as JSON from a file under the
 * machine-wide application data folder. ServiceHelper loads these settings once in its constructor
 * and passes them, along with the server address and credentials, to every service proxy it
 * builds. When the file holds a non-blank Password, Current encrypts it into Key, clears Password
 * and rewrites the file, and every successful read then decrypts Key back into Password in memory
 * only. Every ServiceHelper property builds a new proxy on each access, so callers never share a
 * proxy.
 */
using System;
using FenveTor.EnterpriseService.Client.Services;

namespace FenveTor.EnterpriseService.Client
{
    [Serializable]
    public class LocalBces
    {
        public static LocalBces Current
        {
            get
            {
                // The relative part uses backslashes and is appended to the CommonApplicationData
                // folder path.
                string localBcesPath = System.IO.Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "FenveTor\\EnterpriseServices\\LocalBces.dat");
                // A missing file returns the shared static Default object itself, so every caller
                // in that case gets the same instance.
                if (!System.IO.File.Exists(localBcesPath))
                {
                    return Default;
                }
                try
                {
                    // The static lock serializes the read-and-rewrite sequence across threads in
                    // this process.
                    lock (SyncObj)
                    {
                        var serializedInput = System.IO.File.ReadAllText(localBcesPath, System.Text.Encoding.UTF8);
                        var tokenDecryptSettings = new System.Web.Script.Serialization.JavaScriptSerializer()
                            .Deserialize<LocalBces>(serializedInput);

                        // A whitespace-only Password counts as absent, so the file is left as it
                        // is.
                        if (!string.IsNullOrWhiteSpace(tokenDecryptSettings.Password))
                        {
                            var key = Contracts.CryptoUtil.Encrypt(tokenDecryptSettings.Password);
                            tokenDecryptSettings.Key = key;
                            // Password is cleared before serializing, so the rewritten file keeps
                            // only the encrypted Key.
                            tokenDecryptSettings.Password = string.Empty;

                            var jsongLocalBces = new System.Web.Script.Serialization.JavaScriptSerializer()
                                .Serialize(tokenDecryptSettings);

                            System.IO.File.WriteAllText(localBcesPath, jsongLocalBces, System.Text.Encoding.UTF8);
                        }
                        // Runs on every read, whether or not the file was just rewritten, so Key
                        // must hold a value that CryptoUtil.Encrypt produced.
                        tokenDecryptSettings.Password = Contracts.CryptoUtil.Decrypt(tokenDecryptSettings.Key);
                        return tokenDecryptSettings;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in reading, parsing, encrypting, decrypting or writing surfaces
                    // as InvalidOperationException, with the original exception kept as the inner
                    // one.
                    throw new InvalidOperationException("LocalBces configuration is not valid. " + ex.Message, ex);
                }

            }
        }

        static private readonly object SyncObj = new object();

        /// <summary>
        /// Public and mutable, and also returned directly by Current when the file is missing.
        /// </summary>
        public static LocalBces Default = new LocalBces
        {
            MachineName = string.Empty,
            Port = 0,
            UPN = string.Empty,
            Key = string.Empty,
            Password = string.Empty
        };

        public string MachineName { get; set; }

        public int Port { get; set; }
        public string UPN { get; set; }

        public string Key { get; set; }
        public string Password { get; set; }
    }

    public class ServiceHelper
    {
        private readonly Uri _serverAddress;
        private readonly string _userName;
        private readonly string _password;
        private readonly LocalBces _localBces;

        /// <summary>
        /// Reading LocalBces.Current here can throw InvalidOperationException. A null serverAddress
        /// is accepted only when MachineName is non-empty: for example, a null address with an
        /// empty MachineName throws ArgumentNullException.
        /// </summary>
        public ServiceHelper(Uri serverAddress, string userName = null, string password = null)
        {
            _localBces = LocalBces.Current;


            if (string.IsNullOrEmpty(_localBces.MachineName) && (serverAddress == null))
            {
                throw new ArgumentNullException("serverAddress");
            }

            _serverAddress = serverAddress;
            _userName = userName;
            _password = password;
        }
        /// <summary>
        /// new Uri(null) throws ArgumentNullException before the other constructor runs, so this
        /// overload always needs a non-null address string.
        /// </summary>
        public ServiceHelper(string serverAddress, string userName = null, string password = null) :
            this(new Uri(serverAddress), userName, password) { }


        /// <summary>
        /// Each access constructs a new proxy from the fields captured at construction, so settings
        /// read once in the constructor apply to every proxy.
        /// </summary>
        public UserManagementService UserManagementService
        {
            get
            {
                return new UserManagementService(_serverAddress,
                  _userName, _password, _localBces);
            }
        }

        public ConfigurationService ConfigurationService
        {
            get
            {
                return new ConfigurationService(_serverAddress, _userName, _password, _localBces);
            }
        }

        public PublishingQueueService PublishingQueueService
        {
            get
            {
                return new PublishingQueueService(_serverAddress, _userName, _password, _localBces);
            }
        }

        public PublishingConfigurationService PublishingConfigurationService
        {
            get
            {
                return new PublishingConfigurationService(_serverAddress, _userName, _password, _localBces);
            }
        }

        public RenditionService RenditionService
        {
            get
            {
                return new RenditionService(_serverAddress, _userName, _password, _localBces);
            }
        }

        public DaldeVikConfigurationService ExplorerConfigurationService
        {
            get { return new DaldeVikConfigurationService(_serverAddress, _userName, _password, _localBces); }
        }

        public BCSiteCacheContentService SiteCacheContentService
        {
            get
            {
                return new BCSiteCacheContentService(_serverAddress, _userName, _password, _localBces);
            }
        }
        public BCCollectionsService CollectionsService
        {
            get { return new BCCollectionsService(_serverAddress, _userName, _password, _localBces); }
        }
        /// <summary>
        /// This property returns a BCDataPackageService, whose only operation calls
        /// ExportDataPackage.
        /// </summary>
        public BCDataPackageService ExportPackageService
        {
            get { return new BCDataPackageService(_serverAddress, _userName, _password, _localBces); }
        }

        public ImportPackageService ImportPackageService
        {
            get
            {
                return new ImportPackageService(_serverAddress, _userName, _password, _localBces);
            }
        }

        /// <summary>
        /// Uses the fully qualified type name because BCMeridian360Service is declared in the
        /// Contracts.Client.Services namespace.
        /// </summary>
        public Contracts.Client.Services.BCMeridian360Service Meridian360Service
        {
            get
            {
                return new Contracts.Client.Services.BCMeridian360Service(_serverAddress, _userName, _password, _localBces);
            }
        }
    }
}
