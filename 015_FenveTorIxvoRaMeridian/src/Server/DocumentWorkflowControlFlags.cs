/*
 * Workflow control rules as seven bits from 1 to 0x40 that combine with OR. For example,
 * must-initiate plus must-approve gives 0x11.
 */
namespace FenveTor.IxvoRa.Meridian.Server
{
    using System;

    [System.Flags]
    public enum DocumentWorkflowControlFlags
    {
        DWFC_MUSTINITIATE = 1,
        DWFC_IMMEDIATEASSIGN = 2,
        DWFC_ENGINEERCANFORWARD = 4,
        DWFC_REVIEWERCANFORWARD = 8,
        DWFC_MUSTAPPROVE = 0x10,
        DWFC_IMMEDIATERELEASE = 0x20,
        DWFC_IMMEDIATEREVIEW = 0x40
    }
}
