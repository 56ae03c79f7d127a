// A namespace of this library that the web application imports (ExplorerFeedbackFacade) without
// using a type of it; a namespace exists in an assembly only through a type declared in it.
namespace FenveTor.Explorer.Common.Exceptions
{
    internal static class NamespaceDoc { }
}
