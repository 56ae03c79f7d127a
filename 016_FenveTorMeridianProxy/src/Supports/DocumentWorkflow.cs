/*
 * Maps a document's workflow flags to a single workflow state. InWorkflow decides whether a flag
 * set counts as active workflow. GetDocumentWorkflowState falls back on it after first matching
 * exact single-flag values. No state is kept, so both methods depend only on the flags passed in.
 */
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.MeridianProxy.Supports
{
    public static class DocumentWorkflow
    {
        /// <summary>
        /// Returns true when Inbox is set, whatever else is set. Otherwise it is true only for a
        /// non-None value with none of Editing, Outbox, Left or Locked, so Approved|Paused counts
        /// but Editing|Paused does not.
        /// </summary>
        public static bool InWorkflow(DocumentWorkflowFlags documentWFlags)
        {
            bool inWorkflow = false;
            if (documentWFlags.HasFlag(DocumentWorkflowFlags.Inbox))
            {
                inWorkflow = true;
            }
            else if (documentWFlags != DocumentWorkflowFlags.None && !documentWFlags.HasFlag(DocumentWorkflowFlags.Editing) && !documentWFlags.HasFlag(DocumentWorkflowFlags.Outbox) && !documentWFlags.HasFlag(DocumentWorkflowFlags.Left) && !documentWFlags.HasFlag(DocumentWorkflowFlags.Locked))
            {
                inWorkflow = true;
            }
            return inWorkflow;
        }

        public static DocumentWorkflowState GetDocumentWorkflowState(DocumentWorkflowFlags workflowFlags)
        {
            // The switch compares whole values for equality, so only a lone flag hits these cases.
            // Any combination, such as Approved|Rejected, falls to default.
            switch (workflowFlags)
            {
                case DocumentWorkflowFlags.Editing:
                    return DocumentWorkflowState.Editing;
                case DocumentWorkflowFlags.Outbox:
                    return DocumentWorkflowState.Outbox;
                case DocumentWorkflowFlags.Left:
                    return DocumentWorkflowState.Left;
                case DocumentWorkflowFlags.Approved:
                    return DocumentWorkflowState.SecondaryApproved;
                case DocumentWorkflowFlags.Reviewed:
                    return DocumentWorkflowState.SecondaryReviewed;
                case DocumentWorkflowFlags.Verified:
                    return DocumentWorkflowState.SecondaryVerified;
                case DocumentWorkflowFlags.Approving:
                    return DocumentWorkflowState.SecondaryApproving;
                case DocumentWorkflowFlags.Reviewing:
                    return DocumentWorkflowState.SecondaryReviewing;
                case DocumentWorkflowFlags.Verifying:
                    return DocumentWorkflowState.SecondaryVerifying;
                default:
                    // Locked takes precedence over the workflow checks: Inbox|Locked returns
                    // Locked even though InWorkflow would accept it.
                    if (workflowFlags.HasFlag(DocumentWorkflowFlags.Locked))
                    {
                        return DocumentWorkflowState.Locked;
                    }
                    if (InWorkflow(workflowFlags))
                    {
                        // Rejected is checked before Paused, so a set carrying both yields
                        // SecondaryRejected.
                        if (workflowFlags.HasFlag(DocumentWorkflowFlags.Rejected))
                        {
                            return DocumentWorkflowState.SecondaryRejected;
                        }
                        if (workflowFlags.HasFlag(DocumentWorkflowFlags.Paused))
                        {
                            return DocumentWorkflowState.SecondaryPaused;
                        }
                        return DocumentWorkflowState.SecondaryInProcess;
                    }
                    // Reached for combinations outside workflow, such as Editing|Rejected, because
                    // InWorkflow rejects anything with Editing but no Inbox.
                    throw new System.NotSupportedException(string.Format("Workflow state '{0}' is not supported.", workflowFlags));
            }
        }
    }
}
