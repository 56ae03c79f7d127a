/*
 * Derived from EdmException; RepositoryViewFactory throws it when no repository view matches the
 * requested id.
 */
using System;

namespace IXMEFEN.MeridianEdm.Domain.ExceptionHandling
{
    [Serializable]
    public class EdmResourceNotFoundException : EdmException
    {
        public EdmResourceNotFoundException(string message)
            : base(message)
        {
        }
    }
}
