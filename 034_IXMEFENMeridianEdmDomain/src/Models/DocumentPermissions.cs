/*
 * Holds seven independent settable flags: a general view flag plus view and edit flags for
 * content, rendition and annotations; setting one does not change another.
 */
using System.Diagnostics.CodeAnalysis;

namespace IXMEFEN.MeridianEdm.Domain.Models
{
    [ExcludeFromCodeCoverage]
    public class DocumentPermissions
    {
        public bool View { get; set; }

        public bool ViewContent { get; set; }

        public bool EditContent { get; set; }

        public bool ViewRendition { get; set; }

        public bool EditRendition { get; set; }

        public bool ViewAnnotations { get; set; }

        public bool EditAnnotations { get; set; }
    }
}
