/*
 * Bit flags describing a property: NONE is 0 and every other member is a distinct single power of
 * two, so several combine with bitwise OR into one value and each is tested with bitwise AND.
 */
using System;

namespace FenveTor.MeridianProxy.Supports.AML
{
    /// <summary>
    /// Property Flags (see IAMPropertyEdit.Flags)
    /// </summary>
    [Flags]
    public enum AMPropertyFlags
    {
        AML_PROP_FLAG_NONE = 0,
        /// <summary>
        /// For example, REQUIRED | HIDDEN gives 16 + 128 = 144, and (144 &amp; HIDDEN) != 0 detects
        /// HIDDEN.
        /// </summary>
        AML_PROP_FLAG_SKIPINTERNA = 1,
        AML_PROP_FLAG_IGNORECASE = 2,
        AML_PROP_FLAG_REQUIRED = 16,
        /// <summary>
        /// LLEDIT is 4194304, out of ascending order here; it sits between PROJECTS (2097152) and
        /// FOLDERS (8388608).
        /// </summary>
        AML_PROP_FLAG_LLEDIT = 4194304,
        AML_PROP_FLAG_HIDDEN = 128,
        AML_PROP_FLAG_WIMON = 32,
        AML_PROP_FLAG_WIMOFF = 64,
        AML_PROP_FLAG_WAONLY = 256,
        AML_PROP_FLAG_FILESIZE = 512,
        AML_PROP_FLAG_ALTNAME = 1024,
        AML_PROP_FLAG_DATELOCAL = 2048,
        AML_PROP_FLAG_CONTENT = 4096,
        AML_PROP_FLAG_MULTIPER = 8192,
        AML_PROP_FLAG_UNSIGNED = 16384,
        AML_PROP_FLAG_AIONLY = 32768,
        AML_PROP_FLAG_BLOB2STRING = 65536,
        AML_PROP_FLAG_CURRENCY2STRING = 131072,
        AML_PROP_FLAG_READONLY = 262144,
        AML_PROP_FLAG_AUTODEF = 524288,
        AML_PROP_FLAG_USERNAME = 1048576,
        AML_PROP_FLAG_PROJECTS = 2097152,

        AML_PROP_FLAG_FOLDERS = 8388608,
        AML_PROP_FLAG_PERIODICREVIEW = 16777216,
    }
}
