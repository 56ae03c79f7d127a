/*
 * Abstracts getting a user access token as a string, asynchronously.
 */
using System.Threading.Tasks;

namespace FenveTor.EnterpriseService.Common.Supports
{
    public interface IAuthTokenProvider
    {
        Task<string> GetUserAccessTokenAsync();
    }
}
