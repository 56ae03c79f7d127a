/*
 * Holds four issue-reason display strings as compile-time constants.
 */
namespace FenveTor.EnterpriseService.Packages.Meridian
{
    public static class IssueReasonNames
    {
        /// <summary>
        /// The stored text is "For Review", so any comparison by text must use that string,
        /// whatever the constant is called.
        /// </summary>
        public const string ForRevision = "For Review";
        public const string ForInformation = "For Information";
        public const string ForRouting = "For Routing";
        public const string AsReleased = "As Released";
    }
}
