/*
 * Defines combinable option bits for sending to a portal, tested with bitwise masks.
 */
namespace FenveTor.EnterpriseService.Packages.Meridian
{
    using System;

    [Flags]
    public enum SendToportalOptions
    {
        None = 0,
        ForInformation = 1,
        LatestReleasedRevision = 2,
        IsReadonly = 256,
        /// <summary>
        /// 3 equals ForInformation | LatestReleasedRevision (1 | 2), so checking for either of
        /// those flags also matches ForRouting.
        /// </summary>
        ForRouting = 3,
        AsReleased = 4
    }
}
