using System;

using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;

namespace FenveTor.IxvoRa.Meridian.Server
{
    /// <summary>
    /// Represents a package template.
    /// </summary>
    public class BCWorkPackageTemplate : BCRepositoryObject
    {
        /// <summary>
        /// Typed as the third interface version, so members added in later versions can be called
        /// without a query on each access.
        /// </summary>
        private readonly IAMWorkPackageTemplate3 _theWorkPackageTemplate;
        /// <summary>
        /// Checks disposal before handing out the interface, so callers never reach a released COM
        /// object.
        /// </summary>
        internal IAMWorkPackageTemplate3 TheWorkPackageTemplate { get { ThrowIfDisposed(); return _theWorkPackageTemplate; } }
        /// <summary>
        /// The constructor accepts the base interface because that is what the server hands out;
        /// the upgrade to the richer interface happens once here.
        /// </summary>
        private BCWorkPackageTemplate(IAMWorkPackageTemplate objectToWrap, BCRepository repository)
            : base(objectToWrap, repository)
        {
            // The query happens once at construction, so an object that lacks the newer interface
            // fails here rather than on a later property access.
            _theWorkPackageTemplate = Utils.QueryInterface<IAMWorkPackageTemplate3>(objectToWrap);
        }
        /// <summary>
        /// Gets the class of the package template. 
        /// </summary>
        public BCClass AMClass { get { return Repository.GetWrapper<BCClass>(TheWorkPackageTemplate.AMClass); } }
        /// <summary>
        /// Gets the access rights of the current user for the package template. 
        /// </summary>
        public AccessRightFlags AccessRights { get { return (AccessRightFlags)TheWorkPackageTemplate.AccessRights; } }
        /// <summary>
        /// Checks the consistency of the package template.
        /// </summary>
        public void CheckTemplate() { TheWorkPackageTemplate.CheckTemplate(); }
        /// <summary>
        /// Gets the property definitions of additional table columns. 
        /// </summary>
        public BCStoredPropertyDefCollection ColumnPropertyDefCollection { get { return Repository.GetWrapper<BCStoredPropertyDefCollection>(TheWorkPackageTemplate.ColumnPropertyDefCollection); } }
        /// <summary>
        /// Gets or sets the description of the package template. 
        /// </summary>
        public string Description { get { return TheWorkPackageTemplate.Description; } set { TheWorkPackageTemplate.Description = value; } }
        /// <summary>
        /// Gets or sets the display name of the package template. 
        /// </summary>
        public string DisplayName { get { return TheWorkPackageTemplate.DisplayName; } set { TheWorkPackageTemplate.DisplayName = value; } }
        /// <summary>
        /// Comes from the repository rather than the COM object, so it stays readable after this
        /// wrapper is disposed.
        /// </summary>
        public BCEnvironment Environment { get { return Repository.Environment; } }
        /// <summary>
        /// Gets the state with the given object ID.
        /// </summary>
        /// <param name="objectID">
        /// [in] object ID of state 
        /// </param>
        /// <returns>
        /// [out] state
        /// </returns>
        public BCWorkPackageState GetState(string objectID) { return Repository.GetWrapper<BCWorkPackageState>(TheWorkPackageTemplate.GetState(objectID)); }
        /// <summary>
        /// Gets the transition with the given object ID.
        /// </summary>
        /// <param name="objectID">
        /// [in] object ID of transition 
        /// </param>
        /// <returns>
        /// [out] transition
        /// </returns>
        public BCWorkPackageTransition GetTransition(string objectID) { return Repository.GetWrapper<BCWorkPackageTransition>(TheWorkPackageTemplate.GetTransition(objectID)); }
        /// <summary>
        /// Gets the object ID of the package template.
        /// </summary>
        public string ID { get { return TheWorkPackageTemplate.ID; } }
        /// <summary>
        /// Gets the initial state of the package template. 
        /// </summary>
        public BCWorkPackageState InitialState { get { return Repository.GetWrapper<BCWorkPackageState>(TheWorkPackageTemplate.InitialState); } }
        /// <summary>
        /// Specifies whether to maintain a version history of the package. 
        /// </summary>
        public bool MaintainHistory { get { return TheWorkPackageTemplate.MaintainHistory; } set { TheWorkPackageTemplate.MaintainHistory = value; } }
        /// <summary> 
        /// Gets or sets the object name of the package template.
        /// </summary>
        public string Name { get { return TheWorkPackageTemplate.Name; } set { TheWorkPackageTemplate.ChangeName = value; } }
        /// <summary>
        /// Creates a new state.
        /// </summary>
        /// <returns>
        /// [retval] new state 
        /// </returns>
        public BCWorkPackageState NewState() { return NewState(null); }
        /// <summary>
        /// Creates a new state.
        /// </summary>
        /// <param name="name">
        /// [in] name of the new package state
        /// </param>
        /// <returns>
        /// [out] new state
        /// </returns>
        public BCWorkPackageState NewState(string name) { return Repository.GetWrapper<BCWorkPackageState>(TheWorkPackageTemplate.NewState(name)); }
        /// <summary>
        /// Creates a new transition.
        /// </summary>
        public BCWorkPackageTransition NewTransition() { return NewTransition(null); }
        /// <summary>
        /// Creates a new transition.
        /// </summary>
        /// <param name="name">
        /// [in] name of the new package transition
        /// </param>
        public BCWorkPackageTransition NewTransition(string name) { return Repository.GetWrapper<BCWorkPackageTransition>(TheWorkPackageTemplate.NewTransition(name)); }
        /// <summary>
        /// Specifies whether the package history should be retained if the  
        /// package is deleted from the system.
        /// </summary>
        public bool RetainHistory { get { return TheWorkPackageTemplate.RetainHistory; } set { TheWorkPackageTemplate.RetainHistory = value; } }
        /// <summary>
        /// Gets a list of all states of the package template. 
        /// </summary>
        public BCCollection<BCWorkPackageState> States { get { return new BCCollection<BCWorkPackageState>(TheWorkPackageTemplate.States, Repository.GetWrapperFactory<BCWorkPackageState>()); } }
        /// <summary>
        /// Gets a list of all transitions of the package template.
        /// </summary>
        public BCCollection<BCWorkPackageTransition> Transitions { get { return new BCCollection<BCWorkPackageTransition>(TheWorkPackageTemplate.Transitions, Repository.GetWrapperFactory<BCWorkPackageTransition>()); } }
        /// <summary>
        /// Refers to the vault level.
        /// </summary>
        public bool VaultLevelAllowed { get { return TheWorkPackageTemplate.VaultLevelAllowed; } set { TheWorkPackageTemplate.VaultLevelAllowed = value; } }
        /// <summary>
        /// Work in isolation.
        /// </summary>
        public bool WorkIsolationMode { get { return TheWorkPackageTemplate.WorkIsolationMode; } set { TheWorkPackageTemplate.WorkIsolationMode = value; } }
        /// <summary>
        /// Queried fresh on every access and not cached; it also bypasses the disposal check
        /// because it uses UnderlyingObject directly.
        /// </summary>
        private IAMDocRefView theDocRefView { get { return Utils.QueryInterface<IAMDocRefView>(UnderlyingObject); } }
        /// <summary>
        /// Gets or sets the direction by which the documents are navigated. 
        /// </summary>
        public RefDirectionKind DocRefDirection { get { return (RefDirectionKind)theDocRefView.DocRefDirection; } set { theDocRefView.DocRefDirection = (int)value; } }
        /// <summary>
        /// Gets or sets the set of document referencing relationships along 
        /// which documents to be swept are navigated.
        /// </summary>
        public BCDocRefType DocRefType
        {
            // A null reference from the server stays null; it is never wrapped into an empty
            // object.
            get { AMDocRefType aMDocRefType = theDocRefView.DocRefType; return aMDocRefType == null ? null : Repository.GetWrapper<BCDocRefType>(aMDocRefType); }
            // Assigning null clears the relationship on the server; otherwise the raw COM object
            // is passed, cast to its coclass type.
            set { theDocRefView.DocRefType = value == null ? null : (AMDocRefType)value.TheDocRefType; }
        }
        /// <summary>
        /// Gets or sets the referenced object, such as documents, 
        /// also be included when sweeping documents with HilitSelBySweeping.
        /// </summary>
        public RefInclusionKind IncludeReferenced { get { return (RefInclusionKind)theDocRefView.IncludeReferenced; } set { theDocRefView.IncludeReferenced = (int)value; } }
        /// <summary>
        /// Like the document reference view, this secondary interface is queried on each use rather
        /// than stored.
        /// </summary>
        private IAMWorkIsolationMode2 theIsolationMode { get { return Utils.QueryInterface<IAMWorkIsolationMode2>(UnderlyingObject); } }
        /// <summary>
        /// Gets or sets the action taken when documents are imported to the vault.
        /// </summary>
        public DocumentImportWorkflowKind OnImportDocument { get { return (DocumentImportWorkflowKind)theIsolationMode.OnImportDocument; } set { theIsolationMode.OnImportDocument = (int)value; } }
    }
}
