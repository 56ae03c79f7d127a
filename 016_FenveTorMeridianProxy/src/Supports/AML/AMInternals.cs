using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.Files;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// Core AM
    /// </summary>
    internal static class AMInternals
    {
        /// <summary cref="AMConstBase.AM_DOCTYPE_HYBRIDPART"/>
        public const string AM_DOCTYPE_HYBRIDPART = "_HybridPartDocument";
        /// <summary cref="AMConstBase.AM_DOCTYPE_EMERGENCY"/>
        public const string AM_DOCTYPE_EMERGENCY = "_EmergencyDocument_68A072001F47417984E4198BBC3F020B";

        /// <summary cref="AMEdmUIAttrs.AMEDM_USERLOCKID"/>
        public const string AMEDMUI_USERLOCKID = "UserLockID";
    }
}
