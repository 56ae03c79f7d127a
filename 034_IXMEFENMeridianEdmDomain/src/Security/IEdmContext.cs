using System.DirectoryServices.AccountManagement;
using IXMEFEN.MeridianEdm.Domain.Models;

namespace IXMEFEN.MeridianEdm.Domain.Security
{
    /// <summary>
    /// The calling user of the current request, and the check of a user's credentials.
    /// </summary>
    public interface IEdmContext
    {
        EdmUser GetCurrentUser();

        bool ValidateCredentials(ContextType contextType, string domain, string userName, string password);
    }
}
