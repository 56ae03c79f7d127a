using System;
using System.Collections.Generic;
using System.Linq;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Models;
using FenveTor.Logging;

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

        /// <summary>
        /// Creates in the vault each custom portal document type that it lacks, as a copy of its
        /// base type (settings, workflows renamed for the new type, privileges), commits, and then
        /// gives the new types the base types' property pages in the explorer. Types whose base is
        /// not one of the four base types are skipped.
        /// </summary>
        private static void CreateMissingDocumentTypes(BCRepository rep, List<DocumentTypeWithConfig> portalDocumentTypes)
        {
            var env = rep.Environment;
            var existingDocTypes = CollectRowData(() => env.DocumentTypes, ItemData.FromRow);
            var existingWfDefs = CollectRowData(() => env.WorkflowDefinitions, ItemData.FromRow);
            var wfDefsToCheckMetaData = new List<CopyData>();
            var created = new List<DocumentTypeWithConfig>();

            foreach (var pdt in portalDocumentTypes.Where(x => x.IsCustom()))
            {
                string baseName;
                if (existingDocTypes.Any(x => x.Name.Equals(pdt.InternalName, StringComparison.OrdinalIgnoreCase)) ||
                    !_Portal2MeridianBaseTypeMap.TryGetValue(pdt.BaseDocumentTypeId.Value, out baseName))
                {
                    continue;
                }
                var srcDocType = env.DocumentTypes[baseName];
                var trgDocType = env.NewDocumentType(pdt.InternalName);
                if (!string.IsNullOrWhiteSpace(pdt.DisplayName))
                {
                    trgDocType.DisplayName = pdt.DisplayName;
                }
                CopyDocumentType(env, srcDocType, trgDocType);
                ReplaceDocumentTypeWorkflows(env, srcDocType, trgDocType, existingWfDefs, wfDefsToCheckMetaData);
                LogFacade.WriteInformation("Document type '" + pdt.InternalName + "' created from '" + baseName + "'.");
                created.Add(pdt);
            }

            if (created.Count > 0)
            {
                rep.Commit();
                CreateDocTypePagesInExplorer(rep.Name, created);
            }
        }
    }
}
