using System;
using System.DirectoryServices.AccountManagement;
using System.Security.Principal;
using System.Threading;
using System.Web;
using IXMEFEN.MeridianEdm.Domain.Models;
using IXMEFEN.MeridianEdm.Domain.Security;

namespace IXMEFEN.MeridianEdm.Web.Api.Security
{
    /// <summary>
    /// The caller of the current request (the request's user, else the thread's principal) and
    /// the check of Windows credentials against a domain or this machine.
    /// </summary>
    public class EdmContext : IEdmContext
    {
        public EdmUser GetCurrentUser()
        {
            IPrincipal principal = HttpContext.Current?.User ?? Thread.CurrentPrincipal;
            var name = principal?.Identity?.Name;
            if (string.IsNullOrEmpty(name))
                throw new UnauthorizedAccessException("The request has no authenticated user.");
            return EdmUser.Parse(name);
        }

        public bool ValidateCredentials(ContextType contextType, string domain, string userName, string password)
        {
            using (var context = new PrincipalContext(contextType, domain))
            {
                return context.ValidateCredentials(userName, password);
            }
        }
    }
}
