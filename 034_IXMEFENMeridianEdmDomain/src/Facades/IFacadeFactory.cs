/*
 * Creates the document, workflow and annotation facades, each bound to one document id.
 */
namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IFacadeFactory
    {
        IDocumentFacade GetDocumentFacade(string documentId);
        IDocumentWorkflowFacade GetDocumentWorkflowFacade(string documentId);
        IDocumentAnnotationsFacade GetDocumentAnnotationsFacade(string documentId);
    }
}
