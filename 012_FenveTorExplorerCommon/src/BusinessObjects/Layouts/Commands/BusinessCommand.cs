using System;
using System.Collections.ObjectModel;

namespace FenveTor.Explorer.Common.BusinessObjects.Layouts.Commands
{
    /// <summary>
    /// A command the server offers for a set of items, as listed to clients. A dynamic command
    /// brings its own caption, image and parameters.
    /// </summary>
    [Serializable]
    public partial class BusinessCommand
    {
        private readonly Collection<NameValuePair> _parameters = new Collection<NameValuePair>();

        public string Name { get; set; }

        public string DynamicCaption { get; set; }

        public int ImageIndex { get; set; }

        public bool IsDynamic { get; set; }

        public Collection<NameValuePair> Parameters { get { return _parameters; } }
    }
}
