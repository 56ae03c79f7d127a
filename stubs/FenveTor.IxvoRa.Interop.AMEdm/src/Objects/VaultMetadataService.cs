// Stand-in for the vault server's COM objects (no COM here): the metadata service (IAMMetaDataService of the AMEdmUI type library) of a service provider, with the script objects it holds (the document it runs for, the client and its viewer's watermark); the in-memory vault has no script, so it has no script functions.
namespace FenveTor.IxvoRa.Interop.AMEdm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>The metadata service: the object, window and services it runs for, and its script objects.</summary>
    internal sealed class VaultMetadataService : VaultObjectHandler
    {
        private readonly VaultScriptObjects _scriptObjects;
        private object _object;
        private int _parentWindow;
        private object _services;

        public VaultMetadataService(AMDocumentRepositoryClass repository)
        {
            _scriptObjects = new VaultScriptObjects(repository);
            this["MetaData"] = _scriptObjects;
        }

        public void SetContext(object Object, int ParentWindow, object Services)
        {
            _object = Object;
            _parentWindow = ParentWindow;
            _services = Services;
            _scriptObjects.SetContext(Object);
        }

        public void GetContext(out object Object, out int ParentWindow, out object Services)
        {
            Object = _object;
            ParentWindow = _parentWindow;
            Services = _services;
        }
    }

    /// <summary>
    /// The script objects (the metadata of the service), reached late bound: the document the
    /// service runs for and the client. A script function called by name is a member this class
    /// does not have, so the call fails as a call of a name the script lacks.
    /// </summary>
    public sealed class VaultScriptObjects : MarshalByRefObject
    {
        private const string AMAutoSO = "FenveTor.IxvoRa.Interop.AMAutoSO.{0}, FenveTor.IxvoRa.Interop.AMAutoSO";
        private readonly AMDocumentRepositoryClass _repository;
        private readonly object _client;
        private object _document;

        internal VaultScriptObjects(AMDocumentRepositoryClass repository)
        {
            _repository = repository;
            VaultObjectHandler client = new VaultObjectHandler();
            client["Viewer"] = new VaultViewer();
            _client = VaultObjectHandler.Create(client, Type.GetType(string.Format(AMAutoSO, "IASClient"), true));
        }

        /// <summary>A new object to run for: a document gets its own script document, anything else none.</summary>
        internal void SetContext(object context)
        {
            _document = context is VaultDocument
                ? VaultObjectHandler.Create(new VaultScriptDocument(_repository, (VaultDocument)context), Type.GetType(string.Format(AMAutoSO, "IASDocument4"), true))
                : null;
        }

        /// <summary>The document the service runs for (IASDocument4), null when it runs for none.</summary>
        public object Document
        {
            get { return _document; }
        }

        /// <summary>The client (IASClient), whose viewer keeps the watermark set on it.</summary>
        public object Client
        {
            get { return _client; }
        }
    }

    /// <summary>A document as the script objects give it: property values set are kept until applied.</summary>
    internal sealed class VaultScriptDocument : VaultObjectHandler
    {
        private readonly AMDocumentRepositoryClass _repository;
        private readonly VaultDocument _document;
        private readonly Dictionary<string, object> _set = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public VaultScriptDocument(AMDocumentRepositoryClass repository, VaultDocument document)
        {
            _repository = repository;
            _document = document;
        }

        public object get_Property(string name)
        {
            lock (_set)
            {
                object value;
                return _set.TryGetValue(name, out value) ? value : _document.Value(name);
            }
        }

        public void set_Property(string name, object value)
        {
            lock (_set) _set[name] = value;
        }

        /// <summary>Saves the values set on the document.</summary>
        public void ApplyPropertyValues()
        {
            lock (_set)
            {
                object names = _set.Keys.ToArray();
                object values = _set.Values.ToArray();
                _repository.SavePropertyValuesEx(_document, ref names, 0, ref values);
                _set.Clear();
            }
        }
    }

    /// <summary>The viewer of the client.</summary>
    public sealed class VaultViewer : MarshalByRefObject
    {
        private readonly VaultWatermark _waterMark = new VaultWatermark();

        public VaultWatermark WaterMark
        {
            get { return _waterMark; }
        }
    }

    /// <summary>The watermark the viewer prints, as it was set.</summary>
    public sealed class VaultWatermark : MarshalByRefObject
    {
        public string Text { get; set; }
        public string Font { get; set; }
        public int Size { get; set; }
        public int Color { get; set; }
        public int Angle { get; set; }
        public int Style { get; set; }
        public int FrameWidth { get; set; }
        public string TitleText { get; set; }
        public string TitleFont { get; set; }
        public int TitleFontSize { get; set; }
        public int TitleStyle { get; set; }
        public int Transparency { get; set; }
    }
}
