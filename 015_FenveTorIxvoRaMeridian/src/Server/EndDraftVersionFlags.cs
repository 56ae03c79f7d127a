/*
 * Draft-ending bits. eEndDraft is 0, meaning neither abort nor reassign is set; setting both gives
 * 3.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum EndDraftVersionFlags
    {
        eEndDraft = 0,
        eAbortDraft = 1,
        eReAssignDraft = 2
    }
}
