namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Class containing the methods and properties used to process a workflow condition.
    /// </summary>
    public class BCWorkflowCondition : BCRepositoryObject
    {
        /// <summary>
        /// Stored as given; no newer interface is queried for conditions.
        /// </summary>
        private readonly FenveTor.IxvoRa.Interop.AMEdm.IAMWorkflowCondition _theWorkflowCondition;
        internal FenveTor.IxvoRa.Interop.AMEdm.IAMWorkflowCondition TheWorkflowCondition
        {
            get { ThrowIfDisposed(); return _theWorkflowCondition; }
        }

        /// <summary>
        /// Private constructor; wrappers come from the repository's factory.
        /// </summary>
        private BCWorkflowCondition(FenveTor.IxvoRa.Interop.AMEdm.IAMWorkflowCondition objectToWrap,
            BCRepository repository)
            : base(objectToWrap, repository)
        {
            _theWorkflowCondition = objectToWrap;
        }

        /// <summary>
        /// Gets or sets whether a user can override the rule for this condition.
        /// </summary>
        /// <value>
        /// If true, the user can override the conditional rule for this condition and ignore the conditional rule, and false when they cannot.
        /// </value>
        public bool CanBeOverridden
        {
            // Passed straight to and from COM.
            get { return TheWorkflowCondition.CanBeOverridden; }
            set { TheWorkflowCondition.CanBeOverridden = value; }
        }

        /// <summary>
        /// Gets or sets the display name assailable for the condition.
        /// </summary>
        /// <value>
        /// The condition display name.
        /// </value>
        public string DisplayName
        {
            get { return TheWorkflowCondition.DisplayName; }
            set { TheWorkflowCondition.DisplayName = value; }
        }

        /// <summary>
        /// Gets or sets a textual declaration to explain this condition for its particular context.
        /// </summary>
        /// <value>
        /// The reason this conditional rule exists.
        /// </value>
        public string Explanation
        {
            get { return TheWorkflowCondition.Explanation; }
            set { TheWorkflowCondition.Explanation = value; }
        }

        /// <summary>
        /// Gets the unique data identifier.
        /// </summary>
        /// <value>
        /// The unique identification for this condition.
        /// </value>
        public string ID
        {
            get { return TheWorkflowCondition.ID; }
        }

        /// <summary>
        /// Gets the internal name for the condition.
        /// </summary>
        /// <value>
        /// The internal name for this condition.
        /// </value>
        public string Name
        {
            get { return TheWorkflowCondition.Name; }
        }

        /// <summary>
        /// Gets or sets the operator expected to perform on the property value and the destination value.
        /// </summary>
        /// <value>
        /// The value of the requirement for evaluating the property value and the destination value.
        /// </value>
        public OperatorKind Operator
        {
            // The operator enum is passed without validation.
            get { return (OperatorKind)TheWorkflowCondition.Operator; }
            set { TheWorkflowCondition.Operator = (int)value; }
        }

        /// <summary>
        /// Gets or sets the property definition this condition is based on to formulate the rule.
        /// </summary>
        /// <value>
        /// The property this conditional rule is based on. To clear this property, 
        ///             simply set it to a null reference (Nothing in Visual Basic .NET).
        /// </value>
        public BCPropertyDef Property
        {
            get { return Repository.GetWrapper<BCPropertyDef>(TheWorkflowCondition.Property); }
            // Unlike the field path name part, null is allowed here and clears the property; other
            // values are cast to the concrete coclass COM expects.
            set { TheWorkflowCondition.Property = value != null ? (FenveTor.IxvoRa.Interop.AMOm.AMPropertyDef)(value.ThePropertyDef) : null; }
        }

        /// <summary>
        /// Gets or sets an encompassing identifier that categorizes the type of object that answers the rule.
        /// </summary>
        /// <value>
        /// The type of condition this conditional rule is based on : search conditions or document-type-dependent conditions
        /// </value>
        public WorkflowConditionScope Scope
        {
            // Passed straight to and from COM.
            get { return (WorkflowConditionScope)TheWorkflowCondition.Scope; }
            set { TheWorkflowCondition.Scope = (int)value; }
        }

        /// <summary>
        /// Gets the value of the property which is compared to the destination property value ala the operator established for the rule.
        /// </summary>
        /// <value>
        /// The containing the value that exemplifies the rule to be passed or be returned as an invalid rule.
        /// </value>
        public object Value
        {
            // Returned as the raw COM value; its type depends on the property and is not
            // converted.
            get { return TheWorkflowCondition.Value; }
            // Set late bound: the interop interface declares the value read-only (added for 016).
            set { LateBound.Set(TheWorkflowCondition, "Value", value); }
        }
    }
}
