/*
 * Thrown by RepositoryViewFactory when a view, or its document or object-tag schema, is disabled.
 */
namespace IXMEFEN.MeridianEdm.Domain.ExceptionHandling
{
    public class EdmViewIsDisabledException : EdmException
    {
        public EdmViewIsDisabledException(string message)
          : base(message)
        {
        }
    }
}
