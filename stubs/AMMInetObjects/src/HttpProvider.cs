// Stand-in for the web vault's COM server (coclasses AMHttpProviderClass and AMXServerClass of the AMMInetObjects type library); no web vault server answers here.
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMMInetObjects
{
    /// <summary>
    /// The HTTP provider: it keeps the address and the user it is given; a request that needs the
    /// web vault server fails, as there is none here.
    /// </summary>
    public class AMHttpProviderClass : AMHttpProvider, IICGCF
    {
        private string _url;
        private string _userName;
        private object _window;

        public void Init(string Url, string UserName, string Password)
        {
            _url = Url;
            _userName = UserName;
        }

        public void Advise(object Window)
        {
            _window = Window;
        }

        public void GCFInit(string Url, string VaultName, string UserName, string Password)
        {
            _url = Url;
            _userName = UserName;
        }

        public void GCFUpload(string DestFileName, string SrcFilePath)
        {
            throw AMXServerClass.NoServer(_url);
        }
    }

    /// <summary>
    /// The web vault server object: it keeps its properties; every call that needs the server
    /// fails, as there is none here.
    /// </summary>
    public class AMXServerClass : IAMXServer, IAMXObject2
    {
        public string ID { get; set; }
        public int ObjectFlags { get; set; }
        public AMHttpProvider Provider { get; set; }
        public string WebVaultContext { get; set; }

        internal static COMException NoServer(string url)
        {
            return new COMException("No web vault server answers at '" + url + "'.", unchecked((int)0x80072EFD));
        }

        public void StartSession(string ProductCode, out string Warning, out string ServerVersion)
        {
            Warning = null;
            ServerVersion = null;
            throw NoServer(WebVaultContext);
        }

        public void EndSession()
        {
        }

        public void OpenRepository(int CloseIfOpen)
        {
            throw NoServer(WebVaultContext);
        }

        public void CloseRepository(int Submit)
        {
        }

        public object GetCollectionElements(int StartRow = 0, int RowsNumber = -1)
        {
            throw NoServer(WebVaultContext);
        }

        public object CallRemote(string Script, ref object Arguments, int Flags = 0)
        {
            throw NoServer(WebVaultContext);
        }

        public object get_NavigationPath(string bstrId, string strNavViewID)
        {
            throw NoServer(WebVaultContext);
        }

        public object get_ResolveAssemblyMatchingFile(string bsFilePath, string bsMissingFileName, string bsExcludeFolder)
        {
            throw NoServer(WebVaultContext);
        }
    }
}
