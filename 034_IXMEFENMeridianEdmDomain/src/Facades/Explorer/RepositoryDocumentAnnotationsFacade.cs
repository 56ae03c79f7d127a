/*
 * Gives document annotations no storage: reads return an empty string for any id, and writes throw
 * NotSupportedException.
 */
using System.Diagnostics.CodeAnalysis;

namespace IXMEFEN.MeridianEdm.Domain.Facades.Explorer
{
    [ExcludeFromCodeCoverage]
    public class RepositoryDocumentAnnotationsFacade : IDocumentAnnotationsFacade
    {
        public string GetDocumentAnnotations(string documentId)
        {
            return string.Empty;
        }

        public void SetDocumentAnnotations(string documentId, string annotations)
        {
            throw new System.NotSupportedException();
        }
    }
}
