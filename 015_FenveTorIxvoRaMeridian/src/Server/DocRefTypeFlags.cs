/*
 * Document reference kinds held as bits in a long, because DRT_CUSTOM_REF_TYPES (bit 31) and
 * DRT_ANY (0xffffffff) exceed int's positive range.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum DocRefTypeFlags : long
    {
        DRT_UNDEFINED = 0,
        DRT_ISPART = 1,
        DRT_GLUED = 2,
        DRT_BOM = 4,
        DRT_REPLACEDBY = 8,
        DRT_DERIVEDTO = 0x10,
        DRT_DERIVEDFROM = 0x20,
        DRT_REPLACEMENTFOR = 0x40,
        DRT_MASTERPROJECTCOPY = 0x80,
        DRT_ISTAG = 0x100,
        DRT_CUSTOM_REF_TYPES = 0x80000000L,
        /// <summary>
        /// DRT_ANY covers all low 32 bits, so (x &amp; DRT_ANY) is nonzero for every named
        /// reference kind.
        /// </summary>
        DRT_ANY = 0xffffffffL,
        // Names the vault module (009) uses.
        All = DRT_ANY,
        // Name the package part (010) uses.
        DocRef_ProjectSharing = DRT_MASTERPROJECTCOPY,
    }
}
