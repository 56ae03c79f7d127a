/*
 * Bit set choosing which computed document values to include. CALC_DOC_NONE (0) asks for none, and
 * relative path plus thumbnail gives 5.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum CalculatedPropertyFlags
    {
        CALC_DOC_NONE = 0,
        CALC_DOC_RELPATH = 1,
        CALC_DOC_ABSPATH = 2,
        CALC_DOC_THUMBNAIL = 4,
        CALC_DOC_LOG = 8,
        CALC_DOC_VERSIONS = 0x10,
        CALC_DOC_INDOCREFS = 0x20,
        CALC_DOC_OUTDOCREFS = 0x40,
        CALC_DOC_WAPATH = 0x80,
        CALC_DOC_ABSAMFSPATH = 0x100
    }
}
