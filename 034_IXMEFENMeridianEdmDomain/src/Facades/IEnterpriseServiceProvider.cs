/*
 * Contract that resolves Explorer services by type, as RepositoryViewFactory uses it, and hands
 * out disposable enterprise service clients. It also provides the user's culture, id, name and
 * email.
 */
using System.Globalization;

namespace IXMEFEN.MeridianEdm.Domain.Facades
{
    public interface IEnterpriseServiceProvider
    {
        T GetExplorerService<T>() where T : class;
        IEnterpriseServiceClient<T> GetEnterpriseService<T>() where T : class;
        CultureInfo GetUserCulture();
        int GetCurrentUserId();
        string GetUserNameByUserId(int userId);
        string GetUserEmail(string userName);
    }
}
