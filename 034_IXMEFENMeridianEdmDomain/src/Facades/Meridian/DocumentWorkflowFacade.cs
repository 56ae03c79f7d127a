/*
 * Lists and runs workflow transitions for one vault document. Both public entry points parse the
 * document id, pass their work as a delegate to StaMethod.StaInvoke, open the vault, load the
 * document and build a service provider and an items-UI object over that single item. Listing
 * walks the items-UI command table and turns each usable command into a transition description;
 * configurable transitions are enriched from the workflow definition's metadata. Running a
 * transition first lists the transitions again, requires the requested one among them, and checks
 * the caller's comment and to-do persons against its rules before executing it and committing.
 */
namespace IXMEFEN.MeridianEdm.Domain.Facades.Meridian
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using FenveTor.IxvoRa.Interop.AMAutoEx;
    using FenveTor.IxvoRa.Interop.AMEdmUI;
    using FenveTor.IxvoRa.Meridian;
    using FenveTor.IxvoRa.Meridian.Client;
    using FenveTor.IxvoRa.Meridian.Scripting;
    using FenveTor.IxvoRa.Meridian.Server;
    using ExceptionHandling;
    using log4net;
    using IXMEFEN.MeridianEdm.Web.Api.Models.Responses;
    using Models;
    using Security;
    using Threading;

    [SuppressMessage("Microsoft.Maintainability", "CA1506:Avoid code with high class coupling")]
    [ExcludeFromCodeCoverage]
    public partial class DocumentWorkflowFacade : IDocumentWorkflowFacade
    {
        private const string AMEDMUI_USERLOCKID = "UserLockID";

        private const AE_TDPF AE_TDPF_NEEDCMNT = (AE_TDPF)0x00000080; // indicates if a comment is required

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Opens a repository per vault id; each call below disposes what it opens.
        /// </summary>
        private readonly IEdmConnectionFactory _connection;
        private readonly ILocalizedValuesProvider _localization;
        /// <summary>
        /// Supplies the current user, whose name builds the lock id in DoGetWorkflowTransitions.
        /// </summary>
        private readonly IEdmContext _context;

        public DocumentWorkflowFacade(IEdmContext context, IEdmConnectionFactory connection, ILocalizedValuesProvider localization)
        {
            this._context = context;
            this._connection = connection;
            this._localization = localization;
        }

        /// <summary>
        /// Gets all workflow transitions associated with a document in the EDM vault.
        /// </summary>
        public List<GetDocumentWorkflowTransitionResponse> GetWorkflowTransitions(string documentId)
        {
            // The parsed identity gives the vault to open (SourceId) and the item whose commands
            // are enumerated (ItemId).
            var identity = ItemIdentifier.Parse(documentId);
            var vaultId = identity.SourceId;
            var itemId = identity.ItemId;

            var transitionsList = new List<GetDocumentWorkflowTransitionResponse>();

            // The list is assigned inside the delegate and returned afterwards, so it is only
            // filled if the delegate has finished by the time StaInvoke returns.
            StaMethod.StaInvoke(() =>
            {
                using (BCRepository repository = this._connection.Open(vaultId))
                {
                    BCDocument document = EdmHelpers.GetDocument(repository, identity, this._localization);
                    using (BCServiceProvider services = EdmHelpers.CreateServiceProvider(repository))
                    {
                        using (BCEdmItemsUI uiItems = new BCEdmItemsUI(repository, [itemId], services))
                        {
                            transitionsList = DoGetWorkflowTransitions(uiItems, document, services);
                        }
                    }
                }
            });

            return transitionsList;
        }

        /// <summary>
        /// Changes the current state of a document as defined by the specified state transition. 
        /// </summary>
        public void ExecuteDocumentWorkflowTransition(string documentId, string transitionId, string comment, List<string> toDoPersons)
        {
            var identity = ItemIdentifier.Parse(documentId);
            var vaultId = identity.SourceId;
            var itemId = identity.ItemId;

            StaMethod.StaInvoke(() =>
            {
                using (BCRepository repository = this._connection.Open(vaultId))
                {
                    BCDocument document = EdmHelpers.GetDocument(repository, identity, this._localization);
                    using (BCServiceProvider services = EdmHelpers.CreateServiceProvider(repository))
                    {
                        using (BCEdmItemsUI uiItems = new BCEdmItemsUI(repository, [itemId], services))
                        {
                            // Options are set on this outer items object, but the executors build
                            // and use their own items object over the same document.
                            uiItems.SetOptions(ItemOptionFlags.NoDoubleClick | ItemOptionFlags.NoUI);

                            // An enum name (case-sensitive here) or a numeric string selects the
                            // standard workflow; only if that fails is a Guid treated as a
                            // configurable transition id; anything else is reported as not found.
                            if (Enum.TryParse(transitionId, out DocumentWorkflowFlags targetState))
                                ExecuteStandardWfTransition(identity, document, services, targetState, comment, toDoPersons);
                            else if (Guid.TryParse(transitionId, out _))
                                ExecuteConfigurableWfTransition(identity, document, services, transitionId, comment, toDoPersons);
                            else
                                throw new EdmResourceNotFoundException(string.Format(this._localization.GetString("Error_NotFoundTransition"), transitionId));

                            // Commit runs only if the transition call returns; any validation
                            // exception skips it.
                            repository.Commit();
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Builds transition descriptions from the items-UI command table: index i is read for
        /// status, then for its argument (the transition id) and its display name.
        /// </summary>
        private List<GetDocumentWorkflowTransitionResponse> DoGetWorkflowTransitions(BCEdmItemsUI uiItems, BCDocument document, BCServiceProvider services)
        {
            List<GetDocumentWorkflowTransitionResponse> transitions = new List<GetDocumentWorkflowTransitionResponse>();

            var persist = (IAMEdmItemsUIPersist)uiItems.UnderlyingObject;
            uiItems.SetOptions(ItemOptionFlags.NoPrompts);
            object username = $"{Environment.MachineName}\\{this._context.GetCurrentUser().Name}";
            persist.SetNamedOption(AMEDMUI_USERLOCKID, ref username);

            var count = uiItems.CommandsCount;
            for (var i = 0; i < count; i++)
            {
                var status = uiItems.CommandStatus(i);

                // Commands that are disabled, hidden or need an extra argument cannot be run by id
                // alone, so they are left out of the list.
                if (status.HasFlag(ItemCommandFlags.Disabled) ||
                    status.HasFlag(ItemCommandFlags.Invisible) ||
                    status.HasFlag(ItemCommandFlags.TakesArgument))
                    continue;

                string id = uiItems.CommandString(i, ItemCommandKind.Argument);
                string name = uiItems.CommandString(i, ItemCommandKind.Name);

                // A Guid argument marks a configurable transition; the command's own name replaces
                // whatever name the builder set.
                if (Guid.TryParse(id, out _))
                {
                    var transition = this.GetConfigurableWfTransition(document, services, id);
                    transition.Name = name;
                    transitions.Add(transition);
                    continue;
                }

                // Otherwise the argument is matched case-insensitively to a standard workflow
                // flag; arguments matching neither form are silently dropped.
                if (Enum.TryParse(id, true, out DocumentWorkflowFlags std))
                {
                    var transition = this.GetStandardWfTransition(document, services, std);
                    transition.Name = name;
                    transitions.Add(transition);
                }
            }

            return transitions;
        }

        /// <summary>
        /// Executes a standard-workflow state change only if that state is currently offered for
        /// the document.
        /// </summary>
        private void ExecuteStandardWfTransition(ItemIdentifier identity, BCDocument document, BCServiceProvider services, DocumentWorkflowFlags targetState, string comment, List<string> toDoPersons)
        {
            using (BCEdmItemsUI uiItems = new BCEdmItemsUI(document.Repository, [document.ID], services))
            {
                // Availability is rechecked by listing again and matching the Id against the enum
                // name ignoring case, e.g. target flag X matches an entry with Id "x".
                GetDocumentWorkflowTransitionResponse transitionInfo = DoGetWorkflowTransitions(uiItems, document, services)
                    .FirstOrDefault(x => x.Id.Equals(targetState.ToString(), StringComparison.OrdinalIgnoreCase));

                if (transitionInfo == null)
                {
                    throw new ArgumentException(string.Format(
                        this._localization.GetString("Error_ArgumentTransitionNotAvailable"),
                        targetState,
                        identity.Id));
                }

                this.ValidateTransitionParameters(transitionInfo, comment, toDoPersons);

                // Only the first person is passed to the state change, even when validation
                // accepted several.
                var todoPerson = toDoPersons.Count > 0 ? toDoPersons[0] : null;
                Log.Info($"Executing document SDWF transition. " +
                         $"DocumentId: {identity.Id}, TargetState: {targetState}, " +
                         $"Comment: {comment}, ToDoPerson: {todoPerson}");

                uiItems.SetOptions(ItemOptionFlags.NoDoubleClick | ItemOptionFlags.NoUI | ItemOptionFlags.NoPrompts);
                uiItems.ChangeWFState(null, null, targetState, comment, todoPerson);
            }
        }

        /// <summary>
        /// Executes a configurable-workflow transition identified by a Guid string.
        /// </summary>
        private void ExecuteConfigurableWfTransition(ItemIdentifier identity, BCDocument document, BCServiceProvider services, string transitionId, string comment, List<string> toDoPersons)
        {
            string documentId = document.ID;
            // The transition definition is resolved first; its display name feeds the log line and
            // its workflow definition id the execute call.
            BCWorkflowTransition workflowTransition = EdmHelpers.GetDocumentWorkflowTransition(document.Repository.Environment, transitionId, this._localization);

            using (BCEdmItemsUI uiItems = new BCEdmItemsUI(document.Repository, [documentId], services))
            {
                // The Guid must also appear among the document's currently listed transitions,
                // compared ignoring case.
                GetDocumentWorkflowTransitionResponse transitionInfo = DoGetWorkflowTransitions(uiItems, document, services)
                    .FirstOrDefault(x => x.Id.Equals(transitionId, StringComparison.OrdinalIgnoreCase));

                if (transitionInfo == null)
                {
                    throw new ArgumentException(string.Format(
                        this._localization.GetString("Error_ArgumentTransitionNotAvailable"),
                        transitionId,
                        identity.Id));
                }

                this.ValidateTransitionParameters(transitionInfo, comment, toDoPersons);

                string todoPersons = string.Join(", ", toDoPersons);
                Log.Info($"Executing document CDWF transition. " +
                         $"DocumentId: {identity.Id}, TransitionId: {transitionId}, TransitionName: {workflowTransition.DisplayName}, " +
                         $"Comment: {comment}, ToDoPersons: {todoPersons}");

                uiItems.SetOptions(ItemOptionFlags.NoDoubleClick | ItemOptionFlags.NoUI | ItemOptionFlags.NoPrompts);
                // Unlike the standard path, the whole to-do person list is passed through.
                uiItems.ExecuteCWFTransition(null, transitionId, workflowTransition.WorkflowDef.ID, comment, toDoPersons);
            }
        }

        /// <summary>
        /// Checks are ordered: e-signature, then wizard pages, then comment, then to-do persons;
        /// the first failing rule throws, so later rules are not reported.
        /// </summary>
        private void ValidateTransitionParameters(GetDocumentWorkflowTransitionResponse transitionInfo, string comment, List<string> toDoPersons)
        {
            // An empty string counts as no comment, like null.
            bool isCommentProvided = !string.IsNullOrEmpty(comment);

            if (transitionInfo.ESignatureRequired)
            {
                throw new ArgumentException(string.Format(
                    this._localization.GetString("Error_ArgumentTransitionSignatureRequired"),
                    transitionInfo.Id));
            }

            if (transitionInfo.WizardPagesRequired)
            {
                throw new ArgumentException(string.Format(
                    this._localization.GetString("Error_ArgumentTransitionWizardRequired"),
                    transitionInfo.Id));
            }

            if (transitionInfo.CommentsRequired && !isCommentProvided)
            {
                throw new ArgumentException(string.Format(
                    this._localization.GetString("Error_ArgumentTransitionCommentRequired"),
                    transitionInfo.Id));
            }

            // With no persons given, only NoValueAllowed or DefaultValue transitions pass;
            // Required and MultipleSelectionRequired need at least one.
            if (toDoPersons.Count == 0)
            {
                if (transitionInfo.ToDoPersonAssignment != GetDocumentWorkflowTransitionResponse.UserAssignmentKind.NoValueAllowed &&
                    transitionInfo.ToDoPersonAssignment != GetDocumentWorkflowTransitionResponse.UserAssignmentKind.DefaultValue)
                {
                    throw new ArgumentException(string.Format(
                        this._localization.GetString("Error_ArgumentTransitionToDoPersonRequired"),
                        transitionInfo.Id));
                }
            }
            else if (toDoPersons.Count == 1)
            {
                // One person is rejected where no value is allowed or the default is used; with
                // Required or MultipleSelectionRequired it passes if it matches an offered name
                // ignoring case.
                if (transitionInfo.ToDoPersonAssignment == GetDocumentWorkflowTransitionResponse.UserAssignmentKind.NoValueAllowed ||
                    transitionInfo.ToDoPersonAssignment == GetDocumentWorkflowTransitionResponse.UserAssignmentKind.DefaultValue)
                {
                    throw new ArgumentException(string.Format(
                        this._localization.GetString("Error_ArgumentTransitionToDoPersonNotSupported"),
                        transitionInfo.Id));
                }

                if (!transitionInfo.ToDoPersons.Any(x => x.Name.Equals(toDoPersons[0], StringComparison.OrdinalIgnoreCase)))
                {
                    throw new ArgumentException(string.Format(
                        this._localization.GetString("Error_ArgumentTransitionToDoPersonNotValid"),
                        toDoPersons[0]));
                }
            }
            else if (toDoPersons.Count > 1)
            {
                // Several persons are accepted only for MultipleSelectionRequired.
                if (transitionInfo.ToDoPersonAssignment != GetDocumentWorkflowTransitionResponse.UserAssignmentKind.MultipleSelectionRequired)
                {
                    throw new ArgumentException(string.Format(
                        this._localization.GetString("Error_ArgumentTransitionMultipleToDoPersonsNotSupported"),
                        transitionInfo.Id));
                }

                // Every unknown name is collected so one error reports them all, e.g.
                // ["alice","BOB"] against offered {Alice} reports "BOB".
                List<string> invalidToDoPersons = new List<string>();
                foreach (var toDoPerson in toDoPersons)
                {
                    if (!transitionInfo.ToDoPersons.Any(x => x.Name.Equals(toDoPerson, StringComparison.OrdinalIgnoreCase)))
                    {
                        invalidToDoPersons.Add(toDoPerson);
                    }
                }

                if (invalidToDoPersons.Count > 0)
                {
                    var exceptionPersons = string.Join(", ", invalidToDoPersons);
                    throw new ArgumentException(string.Format(
                        this._localization.GetString("Error_ArgumentTransitionMultipleToDoPersonsNotValid"),
                        exceptionPersons));
                }
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:Avoid excessive complexity")]
        private GetDocumentWorkflowTransitionResponse GetConfigurableWfTransition(BCDocument document, BCServiceProvider services, string transitionId)
        {
            // DefaultValue assignment is the starting point; later branches may change it to
            // NoValueAllowed, Required or MultipleSelectionRequired.
            var transition = new GetDocumentWorkflowTransitionResponse { Id = transitionId, ToDoPersonAssignment = GetDocumentWorkflowTransitionResponse.UserAssignmentKind.DefaultValue };

            BCRepository repository = document.Repository;
            BCWorkflowTransition wfTransition = EdmHelpers.GetDocumentWorkflowTransition(repository.Environment, transitionId, this._localization);
            if (Log.IsDebugEnabled)
                Log.Debug($"Get configurable workflow transition. Id: {transitionId}, Name: {wfTransition.Name}");

            var userName = repository.User;
            BCWorkflowState wfTransitionTargetState = wfTransition.TargetState;

            AE_TDPF wfTransitionPersonsOptions = 0;
            AE_TDPF wfTransitionTargetPersonsOptions = 0;

            using (var bcsMetadata = new BCSMetadata(services, document))
            {
                var bcsMetadataAM = (IAEMetaData5)((IAMMetaDataService)bcsMetadata.UnderlyingObject).MetaData;

                IAEWFDefDesigner wfDesigner;
                try
                {
                    wfDesigner = (IAEWFDefDesigner)bcsMetadataAM.GetWFDef(wfTransition.WorkflowDef.Name, false);
                }
                catch (MeridianException ex) when (ex.InnerException is COMException comEx && comEx.ErrorCode == -2147220458)
                {
                    return transition;
                }

                try
                {
                    var wfTransitionDesigner = (IAEWFTransition4)wfDesigner.GetWFTransition(wfTransition.Name, false);
                    wfTransitionPersonsOptions = (AE_TDPF)wfTransitionDesigner.ToDoPersonsOptions;
                    transition.ESignatureRequired = repository.UseESignOnTransitions && wfTransitionDesigner.EnableESignature;
                    transition.WizardPagesRequired = wfTransitionDesigner.WizardPages.Count > 0;
                }
                catch (MeridianException ex) when (!(ex.InnerException is COMException comEx && comEx.ErrorCode != -2147220456))
                {
                }

                try
                {
                    wfTransitionTargetPersonsOptions = (AE_TDPF)wfDesigner.GetWFState(wfTransitionTargetState.Name, false).ToDoPersonsOptions;
                }
                catch (MeridianException ex) when (!(ex.InnerException is COMException comEx && comEx.ErrorCode != -2147220457))
                {
                }

                // The transition's own options win only when they carry TAKEFROM_TRANSITION; e.g.
                // transition options 0 fall back to the target state's options.
                var personOptions = wfTransitionPersonsOptions.HasFlag(AE_TDPF.AE_TDPF_TAKEFROM_TRANSITION) ? wfTransitionPersonsOptions : wfTransitionTargetPersonsOptions;

                transition.CommentsRequired = personOptions.HasFlag(AE_TDPF_NEEDCMNT);
                var noDefaultValue = personOptions.HasFlag(AE_TDPF.AE_TDPF_NODEFVALUE);
                var noSelection = personOptions.HasFlag(AE_TDPF.AE_TDPF_NOSELECTION);

                // Moving to a completed state takes no to-do persons, so the list stays empty and
                // the method returns before the fallback and full-name steps.
                if (wfTransitionTargetState.Type == WorkflowStateKind.CompletedState)
                {
                    transition.ToDoPersonAssignment = GetDocumentWorkflowTransitionResponse.UserAssignmentKind.NoValueAllowed;
                    return transition;
                }

                // Leaving the initial state without a custom source gives the current user as the
                // only, default to-do person.
                if (wfTransition.SourceState.Type == WorkflowStateKind.InitialState && !wfTransitionTargetState.ManagerAndToDoPerson.HasFlag(WorkflowManagerToDoFlags.CustomSource))
                {
                    transition.ToDoPersons.Add(new GetDocumentWorkflowTransitionResponse.User { Name = userName, IsDefault = true });
                }
                else if (wfTransitionTargetState.ManagerAndToDoPerson == WorkflowManagerToDoFlags.UseManagers)
                {
                    foreach (var manager in document.Workflow.Managers)
                    {
                        transition.ToDoPersons.Add(new GetDocumentWorkflowTransitionResponse.User { Name = manager, IsDefault = true });
                        // Only the first manager is offered unless the target state allows several
                        // to-do persons.
                        if (!wfTransitionTargetState.AllowSelectMultipleToDoPersons)
                            break;
                    }
                }
                else if (wfTransitionTargetState.ManagerAndToDoPerson == WorkflowManagerToDoFlags.UseToDoPersons)
                {
                    foreach (var todoPerson in document.Workflow.TodoPersons)
                    {
                        transition.ToDoPersons.Add(new GetDocumentWorkflowTransitionResponse.User { Name = todoPerson, IsDefault = true });
                        if (!wfTransitionTargetState.AllowSelectMultipleToDoPersons)
                            break;
                    }
                }
                else if (wfTransitionTargetState.ManagerAndToDoPerson == WorkflowManagerToDoFlags.UseCurrentUser)
                {
                    transition.ToDoPersons.Add(new GetDocumentWorkflowTransitionResponse.User { Name = userName, IsDefault = true });
                }
                else if (wfTransitionTargetState.ManagerAndToDoPerson.HasFlag(WorkflowManagerToDoFlags.CustomSource))
                {
                    // With no default value the caller must choose: several persons if the state
                    // allows it, otherwise exactly one; else the assignment stays DefaultValue.
                    if (noDefaultValue)
                    {
                        transition.ToDoPersonAssignment = wfTransitionTargetState.AllowSelectMultipleToDoPersons
                            ? GetDocumentWorkflowTransitionResponse.UserAssignmentKind.MultipleSelectionRequired
                            : GetDocumentWorkflowTransitionResponse.UserAssignmentKind.Required;
                    }

                    string[] defaultPersons = new string[] { };
                    string[] availablePersons = new string[] { };
                    using (var documentWFExtender = new BCDocumentWorkflowExtender(document, services))
                    {
                        try
                        {
                            // Defaults and choices come from the transition when it owns the
                            // options, and from the target state when that gives no available
                            // persons.
                            if (personOptions.HasFlag(AE_TDPF.AE_TDPF_TAKEFROM_TRANSITION))
                                documentWFExtender.GetDefaultTodoPersons(wfTransition, out defaultPersons, out availablePersons);
                            if (availablePersons.Length == 0)
                                documentWFExtender.GetDefaultTodoPersons(wfTransitionTargetState, out defaultPersons, out availablePersons);
                        }
                        catch (Exception ex)
                        {
                            Log.Info($"Failed to get default to-do persons. Id: {wfTransition.ID}, Name: {wfTransition.Name}, Error: {ex.Message}", ex);
                        }
                    }

                    // With no default value and no candidates, every human user of the vault
                    // becomes selectable.
                    if (noDefaultValue && availablePersons.Length == 0)
                        availablePersons = ((object[])bcsMetadata.Vault.GetUsers(SUserColumnFlags.OnlyHumanBeings)).Select(Convert.ToString).ToArray();

                    // For multi-select with no defaults, the document's current to-do persons are
                    // preselected.
                    if (noDefaultValue &&
                        wfTransitionTargetState.AllowSelectMultipleToDoPersons &&
                        defaultPersons.Length == 0)
                        defaultPersons = document.Workflow.TodoPersons;

                    var defaultListPersons = defaultPersons.ToList();

                    foreach (var todoPerson in availablePersons)
                    {
                        // When a choice is required and selection is not disabled, the current
                        // user is left out of the candidates.
                        if (noDefaultValue && !noSelection && string.Equals(todoPerson, userName, StringComparison.OrdinalIgnoreCase))
                            continue;

                        // IsDefault marks candidates found in the default list, compared ignoring
                        // case.
                        transition.ToDoPersons.Add(new GetDocumentWorkflowTransitionResponse.User
                        {
                            Name = todoPerson,
                            IsDefault = defaultListPersons.Contains(todoPerson, StringComparer.OrdinalIgnoreCase)
                        });
                    }
                }
            }

            // A transition whose source is not a completed state never comes back without persons:
            // the current user is added as default.
            if (wfTransition.SourceState.Type != WorkflowStateKind.CompletedState && transition.ToDoPersons.Count == 0)
                transition.ToDoPersons.Add(new GetDocumentWorkflowTransitionResponse.User { Name = userName, IsDefault = true });

            foreach (var person in transition.ToDoPersons)
            {
                // Full names are looked up per person after the list is final, so every branch
                // that reaches here gets them.
                person.FullName = repository.GetFullUserName(person.Name, false);
            }

            return transition;
        }
    }
}
