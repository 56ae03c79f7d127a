/*
 * Contract to read and replace a document's annotations, passed as one string.
 */
namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IDocumentAnnotationsFacade
    {
        string GetDocumentAnnotations(string documentId);
        void SetDocumentAnnotations(string documentId, string annotations);
    }
}
