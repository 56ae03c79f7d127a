/*
 * Maps a user name to its portal user Guid.
 */
using System;

namespace FenveTor.MeridianToExplorer.Explorer.MeridianCloud.Providers
{
    public interface IPortalUserProvider
    {
        Guid GetMeridian360UserId(string userName);
    }
}
