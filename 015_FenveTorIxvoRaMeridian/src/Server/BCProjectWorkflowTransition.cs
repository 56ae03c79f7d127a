using System;
using System.Diagnostics.CodeAnalysis;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a Project Workflow Transition.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Function methods create new objects.")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0", Justification = "The validation is done somewhere in the hierarchy.")]
    public class BCProjectWorkflowTransition : BCRepositoryObject
    {
        /// <summary>
        /// Cached once in the constructor so every member reaches the same COM interface; access
        /// goes through TheProjectWorkflowTransition so a disposed wrapper throws instead of
        /// calling into a released object.
        /// </summary>
        private readonly IICProjectWorkflowTransition _theProjectWorkflowTransition;
        internal IICProjectWorkflowTransition TheProjectWorkflowTransition
        {
            get
            {
                // Every public member reads through this property, so the disposed check runs
                // before any call into COM.
                ThrowIfDisposed();
                return _theProjectWorkflowTransition;
            }
        }

        /// <summary>
        /// Queried again on each access rather than cached, so each filter call takes a fresh cast
        /// of UnderlyingObject; a failed cast surfaces on the call that needs it.
        /// </summary>
        private IAMWorkflowFilter theWorkflowFilter
        {
            get { return Utils.QueryInterface<IAMWorkflowFilter>(UnderlyingObject); }
        }

        /// <summary>
        /// Same per-access query as the workflow filter; property assignment members fail only when
        /// used if the object lacks this interface.
        /// </summary>
        private IICWorkflowPropAssignments theWorkflowPropAssignments
        {
            get { return Utils.QueryInterface<IICWorkflowPropAssignments>(UnderlyingObject); }
        }

        /// <summary>
        /// Same per-access query; only the interlock members depend on this interface being
        /// present.
        /// </summary>
        private IICWorkflowInterlockFilter theWorkflowInterlockFilter
        {
            get { return Utils.QueryInterface<IICWorkflowInterlockFilter>(UnderlyingObject); }
        }

        private BCProjectWorkflowTransition(IICProjectWorkflowTransition objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theProjectWorkflowTransition = objectToWrap;
        }

        /// <summary>
        /// Gets/sets Workflow Transition's description
        /// </summary>
        public string Description
        {
            get { return TheProjectWorkflowTransition.Description; }
            set { TheProjectWorkflowTransition.Description = value; }
        }

        /// <summary>
        /// Gets/sets Workflow Transition's display name.
        /// </summary>
        public string DisplayName
        {
            get { return TheProjectWorkflowTransition.DisplayName; }
            set { TheProjectWorkflowTransition.DisplayName = value; }
        }

        /// <summary>
        /// Gets/sets Workflow Transition's equivalence tag.
        /// </summary>
        public string EquivalenceTag
        {
            get { return TheProjectWorkflowTransition.EquivalenceTag; }
            set { TheProjectWorkflowTransition.EquivalenceTag = value; }
        }

        /// <summary>
        /// Gets/sets Workflow Transition's equivalence type.
        /// </summary>
        public WorkflowTransitionEquivalenceKind EquivalenceType
        {
            get { return (WorkflowTransitionEquivalenceKind)TheProjectWorkflowTransition.EquivalenceType; }
            set { TheProjectWorkflowTransition.EquivalenceType = (int)value; }
        }

        /// <summary>
        /// Gets/sets whether the transition needs to evaluate its condition.
        /// </summary>
        public bool EvaluateFilterConditions
        {
            get { return TheProjectWorkflowTransition.EvaluateFilterConditions; }
            set { TheProjectWorkflowTransition.EvaluateFilterConditions = value; }
        }

        /// <summary>
        /// Gets Workflow Transition's ID.
        /// </summary>
        public string ID
        {
            get { return TheProjectWorkflowTransition.ID; }
        }

        /// <summary>
        /// Gets/sets Workflow Transition's icon.
        /// </summary>
        public int IconIndex
        {
            get { return TheProjectWorkflowTransition.IconIndex; }
            set { TheProjectWorkflowTransition.IconIndex = value; }
        }

        /// <summary>
        /// Gets/sets Workflow Transition's name.
        /// </summary>
        public string Name
        {
            get { return TheProjectWorkflowTransition.Name; }
            // The setter writes ChangeName, not Name, so reading Name straight after a set goes
            // through a different member than the one written.
            set { TheProjectWorkflowTransition.ChangeName = value; }
        }

        /// <summary>
        /// Gets Workflow Transition's source.
        /// </summary>
        public BCProjectWorkflowState SourceState
        {
            get
            {
                ICProjectWorkflowState state = TheProjectWorkflowTransition.SourceState;
                // A transition may have no source state; null is passed through rather than handed
                // to GetWrapper.
                return state == null ? null : Repository.GetWrapper<BCProjectWorkflowState>(state);
            }
        }

        /// <summary>
        /// Gets Workflow Transition's target.
        /// </summary>
        public BCProjectWorkflowState TargetState
        {
            get
            {
                ICProjectWorkflowState state = TheProjectWorkflowTransition.TargetState;
                // Same null pass-through as SourceState for a transition with no target.
                return state == null ? null : Repository.GetWrapper<BCProjectWorkflowState>(state);
            }
        }

        /// <summary>
        /// Gets Workflow Transition's workflow definition.
        /// </summary>
        public BCProjectWorkflowDef WorkflowDef
        {
            // Unlike the state getters there is no null check here; the value goes to GetWrapper
            // as returned.
            get { return Repository.GetWrapper<BCProjectWorkflowDef>(TheProjectWorkflowTransition.WorkflowDef); }
        }

        /// <summary>
        /// Gets available properties.
        /// </summary>
        public BCReadOnlyCollection<BCPropertyDef> AvailableProperties
        {
            get
            {
                // A new collection wrapper is built on each read, so callers should keep the
                // result rather than reading the property in a loop.
                return new BCReadOnlyCollection<BCPropertyDef>(
                    Utils.QueryInterface<IAMPropertySource>(UnderlyingObject).AvailableProperties,
                    Repository.GetWrapperFactory<BCPropertyDef>());
            }
        }

        /// <summary>
        /// Gets a Workflow Condition.
        /// </summary>
        /// <param name="objectID">Condition's ID.</param>
        /// <returns>The Workflow Condition if the ID exists, <see langword="null" /> otherwise.</returns>
        public BCWorkflowCondition GetWorkflowCondition(string objectID)
        {
            return Repository.GetWrapper<BCWorkflowCondition>(theWorkflowFilter.GetWorkflowCondition(objectID));
        }

        /// <summary>
        /// Gets/sets whether the logical operator is "or".
        /// </summary>
        /// <value>
        /// <para><see langword="true" /> if the logical operator is "or"; <see langword="false" /> if the logical operator is "and".</para>
        /// </value>
        public bool LogicalOR
        {
            get { return theWorkflowFilter.LogicalOR; }
            set { theWorkflowFilter.LogicalOR = value; }
        }

        /// <summary>
        /// Creates a new Workflow Condition.
        /// </summary>
        /// <returns>The new Workflow Condition, with an automatically assigned name.</returns>
        public BCWorkflowCondition NewWorkflowCondition()
        {
            // Passing null for the name leaves naming to the server, which assigns one
            // automatically.
            return NewWorkflowCondition(null);
        }

        /// <summary>
        /// Creates a new Workflow Condition.
        /// </summary>
        /// <param name="name">Workflow Condition's name.</param>
        /// <returns>The new Workflow Condition.</returns>
        public BCWorkflowCondition NewWorkflowCondition(string name)
        {
            return Repository.GetWrapper<BCWorkflowCondition>(theWorkflowFilter.NewWorkflowCondition(name));
        }

        /// <summary>
        /// Gets Workflow Conditions.
        /// </summary>
        public BCCollection<BCWorkflowCondition> WorkflowConditions
        {
            get { return new BCCollection<BCWorkflowCondition>(theWorkflowFilter.WorkflowConditions, Repository.GetWrapperFactory<BCWorkflowCondition>()); }
        }

        /// <summary>
        /// Gets a Workflow Property Assignment.
        /// </summary>
        /// <param name="objectID">Property Assignment's ID.</param>
        /// <returns>The new Workflow Property Assignment if the ID exists, <see langword="null" /> otherwise.</returns>
        public BCPropertyAssignment GetWorkflowPropertyAssignment(string objectID)
        {
            return Repository.GetWrapper<BCPropertyAssignment>(theWorkflowPropAssignments.GetWorkflowPropertyAssignment(objectID));
        }

        /// <summary>
        /// Creates a new Workflow Property Assignment.
        /// </summary>
        /// <param name="property">Property Def being assigned.</param>
        /// <param name="value">Property value.</param>
        /// <returns>The new Workflow Property Assignment.</returns>
        public BCPropertyAssignment NewWorkflowPropertyAssignment(BCPropertyDef property, object value)
        {
            return NewWorkflowPropertyAssignment(property, value, null);
        }

        /// <summary>
        /// Creates a new Workflow Property Assignment.
        /// </summary>
        /// <param name="property">Property Def being assigned.</param>
        /// <param name="value">Property value.</param>
        /// <param name="name">Workflow Property Assignment's name.</param>
        /// <returns>The new Workflow Property Assignment.</returns>
        public BCPropertyAssignment NewWorkflowPropertyAssignment(BCPropertyDef property, object value, string name)
        {
            // A null property definition is passed to the server as null rather than rejected
            // here.
            ICPropertyAssignment newAssignment = theWorkflowPropAssignments.NewWorkflowPropertyAssignment(
                property == null ? null : (FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef)property.ThePropertyDef,
                ref value,
                name);
            return Repository.GetWrapper<BCPropertyAssignment>(newAssignment);
        }

        /// <summary>
        /// Gets Workflow Property Assignments.
        /// </summary>
        public BCCollection<BCPropertyAssignment> WorkflowPropertyAssignments
        {
            get { return new BCCollection<BCPropertyAssignment>(theWorkflowPropAssignments.WorkflowPropertyAssignments, Repository.GetWrapperFactory<BCPropertyAssignment>()); }
        }

        /// <summary>
        /// Gets a Workflow Interlock Condition.
        /// </summary>
        /// <param name="objectID">Condition's ID.</param>
        /// <returns>The Workflow Interlock Condition if the ID exists, <see langword="null" /> otherwise.</returns>
        public BCWorkflowInterlockCondition GetWorkflowInterlockCondition(string objectID)
        {
            // Boxed into an object local because the interop method takes the ID by ref as a
            // variant.
            object id = objectID;
            return Repository.GetWrapper<BCWorkflowInterlockCondition>(theWorkflowInterlockFilter.GetWorkflowInterlockCondition(ref id));
        }

        /// <summary>
        /// Creates a new Workflow Interlock Condition.
        /// </summary>
        /// <param name="name">Workflow Interlock Condition's name.</param>
        /// <returns>The new Workflow Interlock Condition.</returns>
        public BCWorkflowInterlockCondition NewWorkflowInterlockCondition(string name)
        {
            // Defaults used by all shorter overloads: parent project location, default result
            // false and index -1.
            return NewWorkflowInterlockCondition(name, 
                                                 WorkflowInterlockLocation.WFILOCK_LOCATION_PARENT_PROJECT,
                                                 false, 
                                                 -1);
        }

        /// <summary>
        /// Creates a new Workflow Interlock Condition.
        /// </summary>
        /// <param name="name">Workflow Interlock Condition's name.</param>
        /// <param name="location">Workflow Interlock Condition's location.</param>
        /// <returns>The new Workflow Interlock Condition.</returns>
        public BCWorkflowInterlockCondition NewWorkflowInterlockCondition(string name, 
            WorkflowInterlockLocation location)
        {
            return NewWorkflowInterlockCondition(name,
                                                 location,
                                                 false,
                                                 -1);
        }

        /// <summary>
        /// Creates a new Workflow Interlock Condition.
        /// </summary>
        /// <param name="name">Workflow Interlock Condition's name.</param>
        /// <param name="location">Workflow Interlock Condition's location.</param>
        /// <param name="defaultResult">Default result when condition is verified.</param>
        /// <returns>The new Workflow Interlock Condition.</returns>
        public BCWorkflowInterlockCondition NewWorkflowInterlockCondition(string name, 
            WorkflowInterlockLocation location, 
            bool defaultResult)
        {
            return NewWorkflowInterlockCondition(name,
                                                 location,
                                                 defaultResult,
                                                 -1);
        }

        /// <summary>
        /// Creates a new Workflow Interlock Condition.
        /// </summary>
        /// <param name="name">Workflow Interlock Condition's name.</param>
        /// <param name="location">Workflow Interlock Condition's location.</param>
        /// <param name="defaultResult">Default result when condition is verified.</param>
        /// <param name="index">Index at which will be create the new condition.</param>
        /// <returns>The new Workflow Interlock Condition.</returns>
        public BCWorkflowInterlockCondition NewWorkflowInterlockCondition(string name, 
            WorkflowInterlockLocation location, 
            bool defaultResult, 
            int index)
        {
            // The interop call takes its arguments in this order; the overloads above only fill in
            // defaults and all end here.
            ICWorkflowInterlockCondition newCondition = theWorkflowInterlockFilter.NewWorkflowInterlockCondition(
                name, 
                (int)location, 
                defaultResult, 
                index);
            return Repository.GetWrapper<BCWorkflowInterlockCondition>(newCondition);
        }

        /// <summary>
        /// Gets Workflow Interlock Conditions.
        /// </summary>
        public BCCollection<BCWorkflowInterlockCondition> WorkflowInterlockConditions
        {
            get { return new BCCollection<BCWorkflowInterlockCondition>(theWorkflowInterlockFilter.WorkflowInterlockConditions, Repository.GetWrapperFactory<BCWorkflowInterlockCondition>()); }
        }
    }
}
