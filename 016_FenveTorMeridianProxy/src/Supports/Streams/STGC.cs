/*
 * Commit option bit flags; DEFAULT is 0, the rest distinct powers of two that combine by OR.
 */
using System;

namespace FenveTor.MeridianProxy.Supports.Streams
{
    [Flags]
    internal enum STGC
    {
        STGC_DEFAULT = 0,

        STGC_OVERWRITE = 1,

        STGC_ONLYIFCURRENT = 2,

        STGC_DANGEROUSLYCOMMITMERELYTODISKCACHE = 4,

        STGC_CONSOLIDATE = 8,
    }
}
