/*
 * Bit flags for a credential check; each member is a distinct power of two from 1 to 32, so they
 * combine with bitwise OR.
 */
using System;

namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// Flags for checking user credentials
    /// </summary>
    [Flags]
    internal enum CheckCredentialsFlags
    {
        CCL_SEC_FLAGS_VALIDATE = 1,

        CCL_SEC_FLAGS_ENABLE_DIFF_CRED = 2,

        CCL_SEC_FLAGS_LOCKWS = 4,

        CCL_SEC_FLAGS_PERSIST = 8,

        CCL_SEC_FLAGS_SETUSERNAME = 16,

        CCL_SEC_FLAGS_SETUSERNAME_BATCH = 32,
    }
}
