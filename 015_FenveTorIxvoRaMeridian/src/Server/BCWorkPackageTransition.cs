using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a package transition.
    /// </summary>
    public class BCWorkPackageTransition : BCRepositoryObject
    {
        /// <summary>
        /// Holds the second interface version, obtained once at construction.
        /// </summary>
        private readonly IAMWorkPackageTransition2 _theWorkPackageTransition;
        internal IAMWorkPackageTransition2 TheWorkPackageTransition { get { ThrowIfDisposed(); return _theWorkPackageTransition; } }
        private BCWorkPackageTransition(IAMWorkPackageTransition objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            // Throws here, at construction, if the server object does not support the newer
            // transition interface.
            _theWorkPackageTransition = Utils.QueryInterface<IAMWorkPackageTransition2>(objectToWrap);
        }
        /// <summary>
        /// Gets the access rights of the current user for the package transition. 
        /// </summary>
        public AccessRightFlags AccessRights { get { return (AccessRightFlags)TheWorkPackageTransition.AccessRights; } }
        /// <summary> 
        /// Gets or sets the action to be performed for documents that are 
        /// changed in the package.
        /// </summary>
        public WorkPackageAction ActionForChangedDocs { get { return (WorkPackageAction)TheWorkPackageTransition.ActionForChangedDocs; } set { TheWorkPackageTransition.ActionForChangedDocs = (int)value; } }
        /// <summary>
        /// Gets or sets the action to be performed for documents that are not 
        /// changed in the package.
        /// </summary>
        public WorkPackageAction ActionForUnchangedDocs { get { return (WorkPackageAction)TheWorkPackageTransition.ActionForUnchangedDocs; } set { TheWorkPackageTransition.ActionForUnchangedDocs = (int)value; } }
        /// <summary>
        /// Checks if the transition can be executed.
        /// </summary>
        public bool CanExecute { get { return TheWorkPackageTransition.CanExecute; } }
        /// <summary>
        /// Gets or sets whether to apply a baseline.
        /// </summary>
        public bool CreateBaseline { get { return TheWorkPackageTransition.CreateBaseline; } set { TheWorkPackageTransition.CreateBaseline = value; } }
        /// <summary>
        /// Gets or sets whether to apply a target baseline.
        /// </summary>
        public bool CreateTargetBaseline { get { return TheWorkPackageTransition.CreateTargetBaseline; } set { TheWorkPackageTransition.CreateTargetBaseline = value; } }
        /// <summary>
        /// Gets or sets the display name of the transition.
        /// </summary>
        public string DisplayName { get { return TheWorkPackageTransition.DisplayName; } set { TheWorkPackageTransition.DisplayName = value; } }
        /// <summary>
        /// Gets the object ID of the transition.
        /// </summary>
        public string ID { get { return TheWorkPackageTransition.ID; } }
        /// <summary>
        /// Gets or sets the object name of the transition.
        /// </summary>
        public string Name { get { return TheWorkPackageTransition.Name; } set { TheWorkPackageTransition.ChangeName = value; } }
        /// <summary>
        /// Gets or sets the index of the button image on the toolbar. 
        /// </summary>
        public int PictureIndex { get { return TheWorkPackageTransition.PictureIndex; } set { TheWorkPackageTransition.PictureIndex = value; } }
        /// <summary>
        /// Gets or sets the source state of the transition.
        /// </summary>
        public BCWorkPackageState SourceState
        {
            // Converts a null source state to null so that callers can test for an unset end of
            // the transition.
            get { AMWorkPackageState aMWorkPackageState = TheWorkPackageTransition.SourceState; return aMWorkPackageState == null ? null : Repository.GetWrapper<BCWorkPackageState>(aMWorkPackageState); }
            // Passes the other wrapper's raw state, which throws if that wrapper is disposed;
            // assigning null clears the source.
            set { IAMWorkPackageState iAMWorkPackageState = value == null ? null : value.TheWorkPackageSate; TheWorkPackageTransition.SourceState = (AMWorkPackageState)iAMWorkPackageState; }
        }
        /// <summary>
        /// Gets or sets the target state of the transition.
        /// </summary>
        public BCWorkPackageState TargetState
        {
            // Same null handling as SourceState.
            get { AMWorkPackageState aMWorkPackageState = TheWorkPackageTransition.TargetState; return aMWorkPackageState == null ? null : Repository.GetWrapper<BCWorkPackageState>(aMWorkPackageState); }
            // The cast to the coclass type is needed because the interop property is typed as the
            // class, not the interface.
            set { IAMWorkPackageState iAMWorkPackageState = value == null ? null : value.TheWorkPackageSate; TheWorkPackageTransition.TargetState = (AMWorkPackageState)iAMWorkPackageState; }
        }
    }
}
