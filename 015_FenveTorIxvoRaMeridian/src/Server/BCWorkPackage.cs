/*
 * Wraps a work package COM object held as IAMWorkPackage2 and reaches further capabilities
 * (IAMWorkPackage3, IAMWorkPackage4, the isolation-mode interface, the role-based enclosure) by
 * querying at call time. Documents, sub-packages, selections, baselines and worklists come back as
 * repository wrappers or as collection wrappers built fresh on each read. State changes go through
 * ExecuteTransition, whose three overloads all end in one method that can also return the affected
 * documents and wraps any baselines the COM call produced. Methods taking wrapper arguments reject
 * null and pass the wrapped COM object on.
 */
using System;

using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Interop.AMOm;


namespace FenveTor.IxvoRa.Meridian.Server {
	public class BCWorkPackage : BCRepositoryObject {

		private readonly IAMWorkPackage2 _theWorkPackage;

		internal IAMWorkPackage2 TheWorkPackage { get { ThrowIfDisposed(); return _theWorkPackage; } }

		/// <summary>
		/// Queried from UnderlyingObject on each use rather than through TheWorkPackage.
		/// </summary>
		IAMWorkIsolationMode2 theIsolationMode { get {
			return Utils.QueryInterface<IAMWorkIsolationMode2>(UnderlyingObject);
		} }

		BCWorkPackage(IAMWorkPackage objectToWrap, BCRepository repository) : base(objectToWrap, repository) {
			// Built from the base interface but stored as IAMWorkPackage2, so the object must
			// support that interface.
			_theWorkPackage = Utils.QueryInterface<IAMWorkPackage2>(objectToWrap);
		}

		public AccessRightFlags AccessRights { get { return (AccessRightFlags)TheWorkPackage.AccessRights; } }

		public void AddDocument(BCDocument document) {
			// Null is rejected before any COM call.
			if(document == null) { throw new ArgumentNullException("document"); }
			TheWorkPackage.AddDocument(document.TheDocument);
		}

		public BCCollection<BCBaseline> Baselines { get {
			return new BCCollection<BCBaseline>(TheWorkPackage.Baselines, Repository.GetWrapperFactory<BCBaseline>());
		} }

		public BCStoredPropertyDefCollection ColumnPropertyDefCollection { get {
			return Repository.GetWrapper<BCStoredPropertyDefCollection>(TheWorkPackage.ColumnPropertyDefCollection);
		} }

		public BCWorkPackageTemplate CreatedFrom { get {
			// The false argument pairs with the null check: a package without IAMWorkPackage4
			// yields null here.
			var getCreatedFrom = Utils.QueryInterface<IAMWorkPackage4>(TheWorkPackage, false);
			if(getCreatedFrom == null) { return null; }
			return Repository.GetWrapper<BCWorkPackageTemplate>(getCreatedFrom.CreatedFrom);
		} }

		public DateTime CreationDate { get { return TheWorkPackage.CreationDate; } }

		public BCWorkPackageState CurrentState { get {
			return Repository.GetWrapper<BCWorkPackageState>(TheWorkPackage.CurrentState);
		} }

		public string DisplayName {
			get { return TheWorkPackage.DisplayName; }
			set { TheWorkPackage.DisplayName = value; }
		}

		public void ExecuteTransition(BCWorkPackageTransition transition) {
			// This overload discards the baselines: any the transition produced are disposed at
			// once, leaving only the state change.
			BCBaseline baseline, targetBaseline;
			ExecuteTransition(transition, out baseline, out targetBaseline, false);
			if(baseline != null) { baseline.Dispose(); }
			if(targetBaseline != null) { targetBaseline.Dispose(); }
		}

		public void ExecuteTransition(BCWorkPackageTransition transition, out BCBaseline baseline, out BCBaseline targetBaseline) {
			// Unlike the overload above, the baseline wrappers reach the caller undisposed.
			ExecuteTransition(transition, out baseline, out targetBaseline, false);
		}

		public BCReadOnlyCollection<BCDocument> ExecuteTransition(BCWorkPackageTransition transition, out BCBaseline baseline, out BCBaseline targetBaseline, bool getAffected) {
			if(transition == null) { throw new ArgumentNullException("transition"); }
			BCReadOnlyCollection<BCDocument> resultCollection = null;
			AMBaseline amBaseline, amTargetBaseline;
			// Only the getAffected path needs IAMWorkPackage3 and its ExecuteTransitionEx, which
			// returns the affected documents; otherwise the result stays null.
			if(getAffected) {
				var workPackage3 = Utils.QueryInterface<IAMWorkPackage3>(TheWorkPackage);
				resultCollection = new BCReadOnlyCollection<BCDocument>(workPackage3.ExecuteTransitionEx(transition.TheWorkPackageTransition, out amBaseline, out amTargetBaseline), Repository.GetWrapperFactory<BCDocument>());
			} else {
				TheWorkPackage.ExecuteTransition(transition.TheWorkPackageTransition, out amBaseline, out amTargetBaseline);
			}
			// Baselines the COM call left null stay null rather than being wrapped.
			baseline = (amBaseline != null) ? Repository.GetWrapper<BCBaseline>(amBaseline) : null;
			targetBaseline = (amTargetBaseline != null) ? Repository.GetWrapper<BCBaseline>(amTargetBaseline) : null;
			return resultCollection;
		}

		public BCBaseline GetBaseline(string objectID) {
			return Repository.GetWrapper<BCBaseline>(TheWorkPackage.GetBaseline(objectID));
		}

		public BCSelection GetSelection(string objectID) {
			return Repository.GetWrapper<BCSelection>(TheWorkPackage.GetSelection(objectID));
		}

		public BCWorkPackage GetSubWorkPackage(string objectID) {
			return Repository.GetWrapper<BCWorkPackage>(TheWorkPackage.GetSubWorkPackage(objectID));
		}

		public BCWorkList GetWorkList(string objectID) {
			return Repository.GetWrapper<BCWorkList>(TheWorkPackage.GetWorkList(objectID));
		}

		public string ID { get { return TheWorkPackage.ID; } }

		public bool MaintainHistory {
			get { return TheWorkPackage.MaintainHistory; }
			set { TheWorkPackage.MaintainHistory = value; }
		}

		public BCSelection MakeSelection(BCReadOnlyCollection<BCDocument> documents) {
			if(documents == null) { throw new ArgumentNullException("documents"); }
			// The selection is built from the read-only collection's underlying COM collection.
			return Repository.GetWrapper<BCSelection>(TheWorkPackage.MakeSelection(documents.TheReadOnlyCollection));
		}

		public string Name { get { return TheWorkPackage.Name; } }

		public BCBaseline NewBaseline() {
			return Repository.GetWrapper<BCBaseline>(TheWorkPackage.NewBaseline());
		}

		public BCSelection NewSelection() {
			return Repository.GetWrapper<BCSelection>(TheWorkPackage.NewSelection());
		}

		public BCWorkPackage NewSubWorkPackage(BCWorkPackageTemplate template) {
			if(template == null) { throw new ArgumentNullException("template"); }
			// Unlike the Get methods, the new sub-package is wrapped with the constructor directly
			// instead of through Repository.GetWrapper.
			return new BCWorkPackage(TheWorkPackage.NewSubWorkPackage(template.TheWorkPackageTemplate), Repository);
		}

		public BCWorkPackage ParentWorkPackage { get {
			// Packages without IAMWorkPackage4 report no parent; the cast to AMWorkPackage lets a
			// missing parent be checked for null before wrapping.
			if(Utils.QueryInterface<IAMWorkPackage4>(UnderlyingObject, false) == null) { return null; }
			var parentWP = (AMWorkPackage)TheWorkPackage.ParentWorkPackage;
			if(parentWP == null) { return null; }
			return Repository.GetWrapper<BCWorkPackage>(parentWP);
		} }

		public string Path { get { return TheWorkPackage.Path; } }

		public void ReleaseDocument(BCDocument document) {
			ReleaseDocument(document, false);
		}

		/// <summary>
		/// Both overloads check the document, then pass reAssign to the COM call unchanged; the
		/// short forms use false.
		/// </summary>
		public void ReleaseDocument(BCDocument document, bool reAssign) {
			if(document == null) { throw new ArgumentNullException("document"); }
			TheWorkPackage.ReleaseDocument(document.TheDocument, reAssign);
		}

		public void RemoveDocument(BCDocument document) {
			RemoveDocument(document, false);
		}

		public void RemoveDocument(BCDocument document, bool reAssign) {
			if(document == null) { throw new ArgumentNullException("document"); }
			TheWorkPackage.RemoveDocument(document.TheDocument, reAssign);
		}

		public void RemoveSubWorkPackage(BCWorkPackage workPackage) {
			if(workPackage == null) {throw new ArgumentNullException("workPackage"); }
			TheWorkPackage.RemoveSubWorkPackage(workPackage.TheWorkPackage);
		}

		public bool RetainHistory { get { return TheWorkPackage.RetainHistory; } }

		public BCCollection<BCSelection> Selections { get {
			return new BCCollection<BCSelection>(TheWorkPackage.Selections, Repository.GetWrapperFactory<BCSelection>());
		} }

		public BCReadOnlyCollection<BCWorkPackage> SubWorkPackages { get {
			return new BCReadOnlyCollection<BCWorkPackage>(TheWorkPackage.SubWorkPackages, Repository.GetWrapperFactory<BCWorkPackage>());
		} }

		public BCWorkPackageTemplate Template { get {
			return Repository.GetWrapper<BCWorkPackageTemplate>(TheWorkPackage.Template);
		} }

		public BCReadOnlyCollection<BCWorkList> WorkLists { get {
			return new BCReadOnlyCollection<BCWorkList>(TheWorkPackage.WorkLists, Repository.GetWrapperFactory<BCWorkList>());
		} }

		public BCReadOnlyCollection<BCDocument> Documents() {
			// The shorter overloads sort by display name, and a null propertyDefs list reaches COM
			// as null.
			return Documents(null, SortKind.SO_DISPLAYNAME);
		}

		public BCReadOnlyCollection<BCDocument> Documents(BCCollectionBase<BCPropertyDef> propertyDefs) {
			return Documents(propertyDefs, SortKind.SO_DISPLAYNAME);
		}

		public BCReadOnlyCollection<BCDocument> Documents(BCCollectionBase<BCPropertyDef> propertyDefs, SortKind sortOn) {
			return new BCReadOnlyCollection<BCDocument>(TheWorkPackage.get_Documents(propertyDefs != null ? propertyDefs.TheCollectionBase : null, (int)sortOn), Repository.GetWrapperFactory<BCDocument>());
		}

		public DocumentImportWorkflowKind OnImportDocument {
            // Import workflow kind and isolation flag live on the isolation-mode interface, the
            // workflow kind converted to and from int.
            get { return (DocumentImportWorkflowKind)theIsolationMode.OnImportDocument; }
            set { theIsolationMode.OnImportDocument = (int)value; }
        }

        public bool WorkIsolationMode {
            get { return theIsolationMode.WorkIsolationMode; }
            set { theIsolationMode.WorkIsolationMode = value; }
        }

		public BCRoleBasedEnclosure Enclosure { get {
			// The enclosure is found by querying the persist object rather than the work package
			// interface, then wrapped with GetHoldeeWrapper.
			return Repository.GetHoldeeWrapper<BCRoleBasedEnclosure>(Utils.QueryInterface<IAMRoleBasedEnclosure>(ThePersistObject));
		} }

	}

}
