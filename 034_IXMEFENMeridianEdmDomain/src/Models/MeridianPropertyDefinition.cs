/*
 * Describes one Meridian property: its id, full and display names, value kind and type name, a
 * custom flag, and a view-path-only flag with its view path index.
 */
using System.Diagnostics.CodeAnalysis;

using FenveTor.IxvoRa.Meridian.Server;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [ExcludeFromCodeCoverage]
    public class MeridianPropertyDefinition
    {
        public string Id { get; set; }

        public string FullName { get; set; }

        public string DisplayName { get; set; }

        public PropertyValueKind Type { get; set; }

        public string TypeName { get; set; }

        public bool ViewPathOnly { get; set; }

        public int ViewPathIndex { get; set; }

        public bool Custom { get; set; }
    }
}
