/*
 * Extension methods that drive a document through its workflow: check-out, check-in, moving to a
 * requested workflow state, retiring and unretiring, and copying managers and to-do persons from
 * one document to another. MoveToWorkflow is the public entry point. It picks CheckOut,
 * MoveToStandardWorkflow, MoveToConfigurableWorkflow or MoveToNonWorkflow from the requested
 * status, and MoveToNonWorkflow in turn calls CheckIn. InWorkflow decides, from the status flags,
 * which branch almost every method takes. Each change is reported through the caller's log
 * delegate just before it is made, and MoveToWorkflow logs failures instead of throwing them.
 */
using System;
using System.Collections.Generic;

using FenveTor.EnterpriseService.Dms.Meridian.Properties;
using FenveTor.IxvoRa.Meridian.Server;
using FenveTor.MeridianProxy.Supports;


namespace FenveTor.EnterpriseService.Dms.Meridian.Publishing
{
    /// <summary>
    /// 文書のワークフロー操作を定義します。
    /// </summary>
    internal static class DocumentWorkflow
    {
        /// <summary>
        /// Passed as the log or comment text to every workflow-changing call in this class, so all
        /// changes made here carry the same label.
        /// </summary>
        private const string WorkflowLogMessage = "Publisher";

        /// <summary>
        /// Clears any lock and, for a document in a workflow or frozen, makes the repository user
        /// the workflow manager and to-do person unless the document is already under revision by
        /// that user. A document outside a workflow instead gets a draft version under work
        /// isolation mode, or is stepped into Draft, Review or Fixing. A status equal to Retired is
        /// rejected with InvalidOperationException.
        /// </summary>
        public static void CheckOut(this BCDocument document, Action<string> log)
        {
            #region Parameter Check

            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            #endregion

            BCRepository repository = document.Repository;
            // The status is read once here, so both later branch tests use the state from before
            // any lock or assignment changes below.
            DocumentWorkflowFlags currentState = document.Workflow.Status;

            log(
                string.Format(
                    DmsMeridianResources.Log_CheckOut,
                    document.Workflow.StatusText,
                    currentState));

            // This is an equality test, not HasFlag, so only a status that is exactly Retired is
            // refused.
            if (document.Workflow.Status == DocumentWorkflowFlags.Retired)
            {
                throw new InvalidOperationException(DmsMeridianResources.InvalidOperation_DocumentRetired);
            }

            // The lock is cleared only when one is set, and the old lock ID is logged before it is
            // overwritten with an empty string.
            if (!string.IsNullOrEmpty(document.LockID))
            {
                log(
                    string.Format(
                        DmsMeridianResources.Log_UnlockDocument,
                        document.LockID));

                // ロックの解除.
                document.LockID = string.Empty;
            }

            // Shares its condition with the test further down. This block only changes who is
            // responsible, and the later block decides between logging and a state change.
            if (InWorkflow(currentState)
                || currentState.HasFlag(DocumentWorkflowFlags.Frozen))
            {
                /*
                 * ワークフロー状態かチェックインからの場合は
                 * ToDo担当者、マネージャの変更、編集者状態化を行います。
                 */
                if (!document.Versionable.UnderRevisionByMe)
                {
                    // A standard workflow holds a single Manager and a single to-do person, while
                    // a configurable workflow takes arrays, so each gets a one-element array
                    // holding the repository user.
                    if (!currentState.HasFlag(DocumentWorkflowFlags.ConfigurableWorkflow))
                    {
                        // ワークフロー、ToDo担当者をログインユーザにする
                        document.Workflow.Manager = repository.User;
                        document.Workflow.ChangeTodoPerson(repository.User, WorkflowLogMessage);
                    }
                    else
                    {
                        document.Workflow.AssignManagers(new[] { repository.User }, WorkflowLogMessage);
                        document.Workflow.AssignToDoPersons(new[] { repository.User }, WorkflowLogMessage);
                    }
                }
            }

            if (InWorkflow(currentState)
                || currentState.HasFlag(DocumentWorkflowFlags.Frozen))
            {
                // ワークフローチェックアウト
                log(DmsMeridianResources.Log_DocumentCheckedOut);
            }
            else
            {
                if (repository.WorkIsolationMode)
                {
                    log(DmsMeridianResources.Log_Workflow_CreateWorkingCopy);

                    // 作業用バージョン作成
                    document.Versionable.BeginDraftVersion();
                }
                else
                {
                    // Checked in this order. PossibleNextStates is read again on every pass, so a
                    // state change made in one pass can affect which later flags match, and more
                    // than one change can happen in a single call.
                    var editStateList = new List<DocumentWorkflowFlags>
                    {
                        DocumentWorkflowFlags.Draft, //作成中(Draft)
                        DocumentWorkflowFlags.Review, //再作成(Review)
                        DocumentWorkflowFlags.Fixing //要修正(Fixing)
                    };
                    foreach (DocumentWorkflowFlags documentWorkflowFlags in editStateList)
                    {
                        if (document.Workflow.PossibleNextStates.HasFlag(documentWorkflowFlags))
                        {
                            log(
                                string.Format(
                                    DmsMeridianResources.Log_Workflow_ChangeToState,
                                    documentWorkflowFlags));

                            document.Workflow.ChangeState(documentWorkflowFlags, WorkflowLogMessage,
                                repository.User);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Submits the working copy when in work isolation mode or frozen. Otherwise, and only for
        /// a document in a workflow, it moves the document forward: through one transition into an
        /// initial state for configurable workflows, or through the standard submit-to-release
        /// states.
        /// </summary>
        public static void CheckIn(this BCDocument document, Action<string> log)
        {
            #region Parameter Check

            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            #endregion

            BCRepository repository = document.Repository;

            log(
                string.Format(
                    DmsMeridianResources.Log_CheckIn,
                    document.Workflow.StatusText,
                    document.Workflow.Status));

            // Work isolation and frozen documents are handled the same way here, so neither
            // reaches the state-stepping code below.
            if (repository.WorkIsolationMode
                || document.Workflow.Status.HasFlag(DocumentWorkflowFlags.Frozen))
            {
                log(DmsMeridianResources.Log_Workflow_SubmitWorkingCopy);

                // 承認
                document.Versionable.EndDraftVersion();
            }
            else
            {
                if (InWorkflow(document.Workflow.Status))
                {
                    if (document.Workflow.Status.HasFlag(DocumentWorkflowFlags.ConfigurableWorkflow))
                    {
                        // Takes the first transition whose target is an Initial state. It reroutes
                        // to that transition's source first so the transition can be executed from
                        // there, then returns. If no such transition exists, control falls through
                        // to the standard state list.
                        foreach (var workflowTransition in document.Workflow.WorkflowDef.WorkflowTransitions)
                        {
                            if (workflowTransition.TargetState.Type == WorkflowStateKind.Initial)
                            {
                                log(
                                    string.Format(
                                        DmsMeridianResources.Log_Workflow_RerouteToStateForTransition,
                                        workflowTransition.SourceState.DisplayName,
                                        workflowTransition.DisplayName));

                                document.Workflow.RerouteToState(
                                    workflowTransition.SourceState, WorkflowLogMessage);

                                document.Workflow.ExecuteTransition(workflowTransition, WorkflowLogMessage);

                                return;
                            }
                        }
                    }

                    // Applied in order with PossibleNextStates re-read each pass, so one call can
                    // advance the document through several of these states, e.g. Submitted then
                    // Verified.
                    var stateList = new List<DocumentWorkflowFlags>
                    {
                        DocumentWorkflowFlags.Submitted,
                        DocumentWorkflowFlags.Verified,
                        DocumentWorkflowFlags.Approved, //結合点(Approved)
                        DocumentWorkflowFlags.Released //流通中(Released)
                    };

                    foreach (DocumentWorkflowFlags documentWorkflowFlags in stateList)
                    {
                        if (document.Workflow.PossibleNextStates.HasFlag(documentWorkflowFlags))
                        {
                            log(
                                string.Format(
                                    DmsMeridianResources.Log_Workflow_ChangeToState,
                                    documentWorkflowFlags));

                            document.Workflow.ChangeState(documentWorkflowFlags, WorkflowLogMessage,
                                repository.User);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Steps the document along a fixed route toward the requested standard state and stops
        /// once that state is reached. Approved and Draft targets use the route Submitted,
        /// Verified, Approved, Draft. Any other target uses Submitted, Verified, Checking, Review,
        /// Completed.
        /// </summary>
        private static void MoveToStandardWorkflow(
            this BCDocument document,
            BCDocumentWorkflow newWorkflow,
            Action<string> log)
        {
            DocumentWorkflowFlags requestState = newWorkflow.Status;
            // An equal current state is logged and left untouched, so no transition is attempted.
            if (requestState == document.Workflow.Status)
            {
                log(DmsMeridianResources.Log_Workflow_StatesAreSame);
                return;
            }

            BCRepository repository = document.Repository;

            var routeList = new List<DocumentWorkflowFlags>
            {
                DocumentWorkflowFlags.Submitted,
                DocumentWorkflowFlags.Verified
            };

            if (requestState == DocumentWorkflowFlags.Approved
                || requestState == DocumentWorkflowFlags.Draft)
            {
                routeList.Add(DocumentWorkflowFlags.Approved); // 結合点(Approved)
                routeList.Add(DocumentWorkflowFlags.Draft); // 作成中(Draft)
            }
            else
            {
                routeList.Add(DocumentWorkflowFlags.Checking); // 審査中(Checking)
                routeList.Add(DocumentWorkflowFlags.Review); // 再作成(Review)
                routeList.Add(DocumentWorkflowFlags.Completed);
            }

            // Each route entry that is currently a possible next state is applied, including
            // entries before the target. For example, a request for Review walks Submitted,
            // Verified, Checking and Review, then breaks, so Completed is never tried.
            foreach (DocumentWorkflowFlags documentWorkflowFlags in routeList)
            {
                // Captured before ChangeState, so the test further down still reports whether this
                // entry was available, and therefore changed, in this pass.
                DocumentWorkflowFlags possibleNextStates = document.Workflow.PossibleNextStates;
                if (possibleNextStates.HasFlag(documentWorkflowFlags))
                {
                    log(
                        string.Format(
                            DmsMeridianResources.Log_Workflow_ChangeToState,
                            documentWorkflowFlags));

                    document.Workflow.ChangeState(documentWorkflowFlags, WorkflowLogMessage, repository.User);
                }
                if (documentWorkflowFlags != requestState)
                {
                    continue;
                }
                // Reaching the requested entry without being able to apply it ends the walk with a
                // log message. A requested state that is not in the route makes the loop run
                // through every entry without this message.
                if (!possibleNextStates.HasFlag(documentWorkflowFlags))
                {
                    log(DmsMeridianResources.Log_Workflow_StateNotAvailable);
                    return;
                }
                break;
            }
        }

        /// <summary>
        /// Looks up the target definition and state by name in the repository environment. A
        /// document already in a configurable workflow with the same definition ID is rerouted
        /// inside it; any other document is migrated to the new definition and state. Unlike the
        /// other public entry points, it does not check document or log for null.
        /// </summary>
        public static void MoveToConfigurableWorkflow(
            this BCDocument document,
            string newWorkflowDefName,
            string newWorkflowStateName,
            Action<string> log)
        {
            BCWorkflowDef nextWorkflowDef = document.Repository.Environment.WorkflowDefinitions[newWorkflowDefName];
            BCWorkflowState nextWorkflowState = nextWorkflowDef.WorkflowStates[newWorkflowStateName];

            bool restore = document.Workflow.Status.HasFlag(DocumentWorkflowFlags.ConfigurableWorkflow)
                           && document.Workflow.WorkflowDef.ID == nextWorkflowDef.ID;

            // Same definition and same state ID means nothing to do; a matching state in a
            // different definition is still migrated.
            if (restore && nextWorkflowState.ID == document.Workflow.WorkflowState.ID)
            {
                log(DmsMeridianResources.Log_Workflow_StatesAreSame);
                return;
            }

            if (restore)
            {
                log(
                    string.Format(
                        DmsMeridianResources.Log_Workflow_RerouteToState,
                        nextWorkflowDef.DisplayName,
                        nextWorkflowState.DisplayName));

                document.Workflow.RerouteToState(nextWorkflowState, WorkflowLogMessage);
            }
            else
            {
                log(
                    string.Format(
                        DmsMeridianResources.Log_Workflow_MigrateToState,
                        nextWorkflowDef.DisplayName,
                        nextWorkflowState.DisplayName));

                document.Workflow.Migrate(nextWorkflowDef, nextWorkflowState, WorkflowLogMessage);
            }
        }

        /// <summary>
        /// Handles requested statuses outside any workflow. When the status differs and release is
        /// allowed, the document is checked in, and only a Retired request gets a further
        /// ChangeState. Any other target, such as Released, relies on the check-in alone.
        /// </summary>
        private static void MoveToNonWorkflow(
            this BCDocument document, DocumentWorkflowFlags newStatus, bool allowRelease, Action<string> log)
        {
            BCRepository repository = document.Repository;
            if (newStatus == document.Workflow.Status)
            {
                log(DmsMeridianResources.Log_Workflow_StatesAreSame);
                return;
            }

            // ダイレクトリリースの禁止が指定されている場合は中断
            if (!allowRelease)
            {
                // Returns without logging, unlike the equal-state case above, so a blocked direct
                // release leaves no trace in the log.
                return;
            }

            // チェックイン
            CheckIn(document, log);

            // 廃止
            if (newStatus == DocumentWorkflowFlags.Retired)
            {
                log(
                    string.Format(
                        DmsMeridianResources.Log_Workflow_ChangeToState,
                        DocumentWorkflowFlags.Retired));

                document.Workflow.ChangeState(DocumentWorkflowFlags.Retired, WorkflowLogMessage, repository.User);
            }
        }

        /// <summary>
        /// Passes true for allowRelease, so the release guard in MoveToNonWorkflow never stops a
        /// retirement.
        /// </summary>
        public static void Retire(this BCDocument document, Action<string> log)
        {
            MoveToNonWorkflow(document, DocumentWorkflowFlags.Retired, true, log);
        }

        /// <summary>
        /// Only a status exactly equal to Retired is changed to Released. Any other status,
        /// including one combining Retired with other flags, is logged as not unretirable.
        /// </summary>
        public static void Unretire(this BCDocument document, Action<string> log)
        {
            DocumentWorkflowFlags preStatus = document.Workflow.Status;
            if (preStatus == DocumentWorkflowFlags.Retired)
            {
                log(
                    string.Format(
                        DmsMeridianResources.Log_Workflow_ChangeToState,
                        DocumentWorkflowFlags.Released));

                document.Workflow.ChangeState(
                    DocumentWorkflowFlags.Released, WorkflowLogMessage, document.Repository.User);
            }
            else
            {
                log(
                    string.Format(
                        DmsMeridianResources.Log_CannotUnretire,
                        preStatus));
            }
        }

        /// <summary>
        /// Chooses a path from the requested status. Frozen, or in-workflow under work isolation
        /// mode, means a check-out. A standard in-workflow status goes to MoveToStandardWorkflow
        /// and a configurable one to MoveToConfigurableWorkflow. Anything else goes to
        /// MoveToNonWorkflow.
        /// </summary>
        public static void MoveToWorkflow(
            this BCDocument document,
            BCDocumentWorkflow newWorkflow,
            bool allowRelease,
            Action<string> log)
        {
            #region Parameters Check

            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            #endregion

            try
            {
                BCRepository repository = document.Repository;
                DocumentWorkflowFlags requestStatus = newWorkflow.Status;
                // Frozen is tested on its own because InWorkflow returns false for a Frozen status
                // without the configurable flag.
                if ((InWorkflow(requestStatus) && repository.WorkIsolationMode)
                    || requestStatus.HasFlag(DocumentWorkflowFlags.Frozen))
                {
                    CheckOut(document, log);
                }
                else if (InWorkflow(requestStatus))
                {
                    if (!requestStatus.HasFlag(DocumentWorkflowFlags.ConfigurableWorkflow))
                    {
                        MoveToStandardWorkflow(document, newWorkflow, log);
                    }
                    else
                    {
                        // The display names are used as lookup keys for the definition and state
                        // collections there.
                        MoveToConfigurableWorkflow(
                            document, newWorkflow.WorkflowDef.DisplayName, newWorkflow.WorkflowState.DisplayName,
                            log);
                    }
                }
                else
                {
                    MoveToNonWorkflow(document, newWorkflow.Status, allowRelease, log);
                }
            }
            catch (Exception ex)
            {
                // Every exception from the chosen path ends here, including one from a null
                // newWorkflow, and is logged with its message instead of being rethrown.
                log(
                    string.Format(
                        DmsMeridianResources.Log_Workflow_CopyFailed,
                        ex.Message));
            }
        }

        /// <summary>
        /// Makes the target's workflow managers match the source's. Only log is null-checked, and a
        /// target outside any workflow is left unchanged.
        /// </summary>
        public static void CopyManagers(BCDocument source, BCDocument target, Action<string> log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            DocumentWorkflowFlags targetState = target.Workflow.Status;
            // Standard workflows and frozen documents keep a single manager name, compared
            // case-insensitively. The second branch is reached only for a configurable status that
            // is not frozen.
            if ((InWorkflow(targetState) && !targetState.HasFlag(DocumentWorkflowFlags.ConfigurableWorkflow))
                || targetState.HasFlag(DocumentWorkflowFlags.Frozen))
            {
                if (!string.Equals(source.Workflow.Manager, target.Workflow.Manager, StringComparison.OrdinalIgnoreCase))
                {
                    log(
                        string.Format(
                            DmsMeridianResources.Log_ChangeWorkflowManagers,
                            source.Workflow.Manager));

                    target.Workflow.Manager = source.Workflow.Manager;
                }
            }
            else if (InWorkflow(targetState))
            {
                string[] targetManagers = target.Workflow.Managers;
                string[] sourceManagers = source.Workflow.Managers;

                // An empty source list never counts as different, so it never clears the target's
                // managers. Lists of unequal length count as different without comparing names.
                bool different = 0 < sourceManagers.Length;
                if (different && targetManagers.Length == sourceManagers.Length)
                {
                    // For equal lengths, every source name must appear in the target, ignoring
                    // case. Duplicates are not counted, so source {a, a} and target {a, b} are
                    // treated as equal and nothing is assigned.
                    different = false;
                    foreach (string sourceManager in sourceManagers)
                    {
                        bool found = false;
                        foreach (string targetManager in targetManagers)
                        {
                            if (string.Equals(targetManager, sourceManager, StringComparison.OrdinalIgnoreCase))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            different = true;
                            break;
                        }
                    }
                }

                if (different)
                {
                    log(
                        string.Format(
                            DmsMeridianResources.Log_ChangeWorkflowManagers,
                            string.Join(",", sourceManagers)));

                    target.Workflow.AssignManagers(sourceManagers, WorkflowLogMessage);
                }
            }
        }

        /// <summary>
        /// Makes the target's to-do persons match the source's, using the same branch rules as
        /// CopyManagers.
        /// </summary>
        public static void CopyToDoPersons(BCDocument source, BCDocument target, Action<string> log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }

            DocumentWorkflowFlags targetState = target.Workflow.Status;
            if ((InWorkflow(targetState) && !targetState.HasFlag(DocumentWorkflowFlags.ConfigurableWorkflow))
                || targetState.HasFlag(DocumentWorkflowFlags.Frozen))
            {
                // The single to-do person is compared ignoring case, so a difference only in
                // letter case causes no change or log entry.
                if (!string.Equals(
                        source.Workflow.TodoPerson,
                        target.Workflow.TodoPerson,
                        StringComparison.OrdinalIgnoreCase))
                {
                    log(
                        string.Format(
                            DmsMeridianResources.Log_ChangeWorkflowToDoPersons,
                            source.Workflow.TodoPerson));

                    target.Workflow.ChangeTodoPerson(source.Workflow.TodoPerson, WorkflowLogMessage);
                }
            }
            else if (InWorkflow(targetState))
            {
                string[] targetPersons = target.Workflow.TodoPersons;
                string[] sourcePersons = source.Workflow.TodoPersons;

                // As with managers, an empty source list leaves the target alone, and a length
                // mismatch always triggers assignment.
                bool different = 0 < sourcePersons.Length;
                if (different && targetPersons.Length == sourcePersons.Length)
                {
                    different = false;
                    // Same-length lists are compared as sets of names, so duplicate entries in the
                    // source can hide a missing target name.
                    foreach (string sourcePerson in sourcePersons)
                    {
                        bool found = false;
                        foreach (string targetPerson in targetPersons)
                        {
                            if (string.Equals(targetPerson, sourcePerson, StringComparison.OrdinalIgnoreCase))
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            different = true;
                            break;
                        }
                    }
                }

                if (different)
                {
                    log(
                        string.Format(
                            DmsMeridianResources.Log_ChangeWorkflowToDoPersons,
                            string.Join(",", sourcePersons)));

                    target.Workflow.AssignToDoPersons(sourcePersons, WorkflowLogMessage);
                }
            }
        }

        /// <summary>
        /// The configurable flag alone makes a status count as in a workflow, even when combined
        /// with Frozen or Released. None counts as outside. Any other status is in a workflow
        /// unless it carries Released, Retired, Locked or Frozen, e.g. Draft yields true and
        /// Released yields false.
        /// </summary>
        public static bool InWorkflow(this DocumentWorkflowFlags workflowState)
        {
            var result = false;
            if (workflowState.HasFlag(DocumentWorkflowFlags.ConfigurableWorkflow))
            {
                result = true;
            }
            else if(workflowState!=DocumentWorkflowFlags.None)
            {
                result = !workflowState.HasFlag(DocumentWorkflowFlags.Released)
                    && !workflowState.HasFlag(DocumentWorkflowFlags.Retired)
                    && !workflowState.HasFlag(DocumentWorkflowFlags.Locked)
                    && !workflowState.HasFlag(DocumentWorkflowFlags.Frozen);
            }

            return result;
        }

        /// <summary>
        /// Adds the message to the workflow log with a timestamp and also makes it the current
        /// comment, in that order. Only the document is null-checked.
        /// </summary>
        public static void AddComment(BCDocument document, string message)
        {
            #region Parameters Check

            if (document == null)
            {
                throw new ArgumentNullException("document");
            }

            #endregion

            document.Workflow.AddToLogWithTimeStamp(message);
            document.Workflow.Comment = message;
        }

        public static EnterpriseService.Contracts.DataContracts.DmsObjects.DocumentWorkflowState ToDocumentWorkflowState(
            this DocumentWorkflowFlags workflowState)
        {
            // The global:: qualification is needed because, inside this class, the unqualified
            // name DocumentWorkflow would refer to this class rather than to the type with the
            // same name in the proxy support namespace.
            return global::FenveTor.MeridianProxy.Supports.DocumentWorkflow.GetDocumentWorkflowState(workflowState);
        }
    }
}
