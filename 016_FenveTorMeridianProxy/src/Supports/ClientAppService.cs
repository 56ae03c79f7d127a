using System.Collections.Generic;
using FenveTor.IxvoRa.Interop.AMEdmUI;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.MeridianProxy.Supports
{
    /// <summary>
    /// The client application as the vault's metadata service sees it when the proxy edits
    /// metadata on the server: there is no user interface, so nothing is shown or selected, every
    /// confirmation is answered no unless set, and the features are the ones given.
    /// </summary>
    internal sealed class ClientAppService : IAMClientApp
    {
        private readonly BCRepository _repository;
        private readonly int _features;
        private readonly List<int> _confirmations = new List<int>();
        private readonly Dictionary<string, object> _arguments = new Dictionary<string, object>();

        public ClientAppService(BCRepository repository, int features)
        {
            _repository = repository;
            _features = features;
        }

        public object ExecuteCommand(object commandId, object param) { return null; }

        public object HandleEvent(int eventId, object param) { return null; }

        public int ShowAssistant(int assId) { return 0; }

        public int GetSelection(ref object selection) { return 0; }

        public int ShowAssistantFile(string fileName) { return 0; }

        public bool CanExecuteCommand(object commandId) { return false; }

        public bool ShowReferences(int hParent, object document) { return false; }

        public int GetFeatures() { return _features; }

        public int GetClientID() { return 0; }

        public object this[string name]
        {
            get { object value; return _arguments.TryGetValue(name, out value) ? value : null; }
            set { _arguments[name] = value; }
        }

        public bool get_Confirmation(int confId) { return _confirmations.Contains(confId); }

        public void set_Confirmation(int confId, bool result)
        {
            _confirmations.Remove(confId);
            if (result)
            {
                _confirmations.Add(confId);
            }
        }

        public int GetRestrictions(int feature) { return 0; }
    }
}
