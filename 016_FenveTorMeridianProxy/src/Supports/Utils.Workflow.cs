using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.MeridianProxy.Supports
{
    public static partial class Utils
    {
        /// <summary>
        /// Copies a workflow definition into an empty or partly filled target: its description and
        /// manager option, every state (matched by name, created with the source's kind when
        /// missing) with its settings, then every transition between the matching target states
        /// with its settings, conditions and interlocks. A transition whose name already exists in
        /// the target is left as it is.
        /// </summary>
        private static void CopyWorkflowDefinition(BCWorkflowDef srcWfDef, BCWorkflowDef trgWfDef)
        {
            trgWfDef.Description = srcWfDef.Description;
            trgWfDef.ManagerOption = srcWfDef.ManagerOption;

            foreach (var srcState in srcWfDef.WorkflowStates)
            {
                BCWorkflowState trgState;
                if (!trgWfDef.WorkflowStates.TryGetValue(srcState.Name, out trgState))
                {
                    trgState = trgWfDef.NewWorkflowState(srcState.Name, srcState.Type);
                }
                trgState.DisplayName = srcState.DisplayName;
                trgState.Description = srcState.Description;
                trgState.Color = srcState.Color;
                trgState.DocumentIconIndex = srcState.DocumentIconIndex;
                trgState.DocumentStatusText = srcState.DocumentStatusText;
                trgState.DocumentToDoAction = srcState.DocumentToDoAction;
                trgState.AllowManualCreationOfRevisions = srcState.AllowManualCreationOfRevisions;
                trgState.RetainRevisionsAfterWorkflowEnds = srcState.RetainRevisionsAfterWorkflowEnds;
                trgState.SetAccessToDocumentData(srcState.IntendedAccessToDocumentData, srcState.AllowSelectMultipleToDoPersons);
            }

            var trgStates = trgWfDef.WorkflowStates;
            foreach (var srcTrans in srcWfDef.WorkflowTransitions)
            {
                if (trgWfDef.WorkflowTransitions.Contains(srcTrans.Name))
                {
                    continue;
                }
                var trgTrans = trgWfDef.NewWorkflowTransition(srcTrans.Name,
                    trgStates[srcTrans.SourceState.Name], trgStates[srcTrans.TargetState.Name]);
                trgTrans.DisplayName = srcTrans.DisplayName;
                trgTrans.Description = srcTrans.Description;
                trgTrans.IconIndex = srcTrans.IconIndex;
                trgTrans.CreateNewRevisionWhenExecuted = srcTrans.CreateNewRevisionWhenExecuted;
                trgTrans.RetainRevisionsAfterWorkflowEnds = srcTrans.RetainRevisionsAfterWorkflowEnds;
                trgTrans.EvaluateFilterConditions = srcTrans.EvaluateFilterConditions;
                s_fnCopyTransitionConditions(srcTrans, trgTrans);
                s_fnCopyTransitionInterlocks(srcTrans, trgTrans);
            }
        }
    }
}
