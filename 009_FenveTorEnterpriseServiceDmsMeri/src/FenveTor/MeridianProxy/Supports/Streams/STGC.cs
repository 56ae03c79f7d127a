/*
 * Bit flags matching the COM STGC commit options; the values are powers of two, so they combine
 * with OR.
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
        STGC_CONSOLIDATE = 8
    }
}
