using System;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop.AMEdm;
using FenveTor.IxvoRa.Meridian.Client;

namespace FenveTor.IxvoRa.Meridian.Server {
	/// <summary>Represents a document type (settings for documents).</summary>
	/// <seealso cref="BCRepositoryObject"/>
	public class BCDocumentType : BCRepositoryObject {
		// ========================================================================
		private readonly IAMDocumentType6 _theDocumentType;

		// ========================================================================
		internal IAMDocumentType6 TheDocumentType {
			get {
				// The dispose check runs on every access, so any member used after disposal throws
				// here instead of reaching the COM object.
				ThrowIfDisposed();
				return _theDocumentType;
			}
		}

		// ========================================================================
		private BCDocumentType(IAMDocumentType objectToWrap, BCRepository repository)
			: base(objectToWrap, repository)
		{
			// The constructor accepts the base IAMDocumentType but stores the richer
			// IAMDocumentType6 view, queried once. Construction therefore depends on the COM
			// object supporting that interface. Members that need IAMDocumentType7, 8 or 10 query
			// for it again on each call instead of caching it.
			_theDocumentType = Utils.QueryInterface<IAMDocumentType6>(objectToWrap);
		}

		// ========================================================================
		/// <summary>Gets class associated with the document type.</summary>
		public BCClass AMClass {
			get {
				// Unlike ParentFolder or MainPartExtension, this getter has no null check, so a
				// null AMClass goes straight into GetWrapper.
				return Repository.GetWrapper<BCClass>(TheDocumentType.AMClass);
			}
		}

		// ========================================================================
		/// <summary>A collection of local and parent property sets.</summary>
		/// <seealso cref="BCPropertySet"/>
		public BCReadOnlyCollection<BCPropertySet> AllPropertySets {
			get {
				// A new collection wrapper is built on every read, so two reads give two distinct
				// objects over the same COM collection. Callers should cache the result when
				// iterating it many times.
				return new BCReadOnlyCollection<BCPropertySet>(TheDocumentType.AllPropertySets,
					Repository.GetWrapperFactory<BCPropertySet>());
			}
		}

		// ========================================================================
		/// <summary>A collection of local and inherited UI extensions.</summary>
		/// <seealso cref="BCComRef"/>
		public BCReadOnlyCollection<BCComRef> AllUIExtensions {
			get {
				return new BCReadOnlyCollection<BCComRef>(TheDocumentType.AllUIExtensions,
					Repository.GetWrapperFactory<BCComRef>());
			}
		}

		// ========================================================================
		/// <summary>A collection of local UI extensions.</summary>
		/// <seealso cref="BCComRef"/>
		public BCCollection<BCComRef> LocalUIExtensions {
			get {
				// This returns BCCollection rather than BCReadOnlyCollection, unlike
				// AllUIExtensions. Only local extensions are exposed as editable; the "All" view
				// includes inherited items and is read-only.
				return new BCCollection<BCComRef>(
					TheDocumentType.LocalUIExtensions,
					Repository.GetWrapperFactory<BCComRef>());
			}
		}

		// ========================================================================
		/// <summary>Specifies document type availability for the Intellisource import utility.</summary>
		public DocumentTypeAvailability Availability {
			get {
				return (DocumentTypeAvailability)TheDocumentType.Availability;
			}
			set {
				TheDocumentType.Availability = (int)value;
			}
		}

		// ========================================================================
		/// <summary>Document type blank code.</summary>
		/// <remarks>This code will be used during creation of new empty documents (see <see cref="NewDocumentTemplate"/>).
		/// <para>You should set type blank code by yourself to be sure that document using this document type won't assign
		/// some default blank code if it is required.</para>
		/// </remarks>
		public string BlankCode {
			get {
				return TheDocumentType.BlankCode;
			}
			set {
				TheDocumentType.BlankCode = value;
			}
		}

		// ========================================================================
		/// <summary>Specifies default duplication rule for the document type.</summary>
		/// <remarks>
		/// Default duplication rule is assigned to all document with this document type and can be
		/// changed with <see cref="IAMXRDoc.DefaultDuplicationRule"/> (when document has any duplicates).
		/// </remarks>
		public DuplicationRule DefaultDuplicationRule {
			get {
				return (DuplicationRule)TheDocumentType.DefaultDuplicationRule;
			}
			set {
				TheDocumentType.DefaultDuplicationRule = (int)value;
			}
		}

		// ========================================================================
		/// <summary>A document type description string.</summary>
		public string Description {
			get {
				return TheDocumentType.Description;
			}
			set {
				TheDocumentType.Description = value;
			}
		}
		
		// ========================================================================
		/// <summary>The display name of a document type.</summary>
		/// <remarks>Display Name is default Attribute Set (see the discussion of
		/// <see cref="BCDocumentType"/> object).</remarks>
		public string DisplayName {
			get {
				return TheDocumentType.DisplayName;
			}
			set {
				TheDocumentType.DisplayName = value;
			}
		}

		// ========================================================================
		/// <summary>A collection of document templates that are defined for this document type.</summary>
		public BCCollection<BCDocumentTemplate> DocumentTemplates {
			get {
				return new BCCollection<BCDocumentTemplate>(TheDocumentType.DocumentTemplates,
					Repository.GetWrapperFactory<BCDocumentTemplate>());
			}
		}

		// ========================================================================
		/// <summary>Parent environment.</summary>
		public BCEnvironment Environment {
			get {
				// This is taken from the owning repository, not from the document type's COM
				// object, so it is always the repository's environment.
				return Repository.Environment;
			}
		}

		// ========================================================================
		/// <summary>Gets collection of extension mappings defined for the document type.</summary>
		/// <remarks>Extension mapping table contains document type's IDs (keys) and associated
		/// extension of document's file that will be set by default during 'Import as'/'New document'
		/// operations (parameter AssignMainPartExtension set to TRUE).
		/// </remarks>
		public BCReadOnlyCollection<BCExtensionMapping> ExtensionMappings {
			get {
				return new BCReadOnlyCollection<BCExtensionMapping>(
					TheDocumentType.ExtensionMappings, 
					Repository.GetWrapperFactory<BCExtensionMapping>());
			}
		}

		public BCDocumentTemplate GetDocumentTemplate(string templateID) {
			// The template ID is passed through as given, and the result is wrapped with no null
			// check.
			return Repository.GetWrapper<BCDocumentTemplate>(TheDocumentType.GetDocumentTemplate(templateID));
		}

		// ========================================================================
		/// <summary>Unique global ID.</summary>
		/// <remarks>This identifier is independent from type name.</remarks>
		public string ID {
			get {
				return TheDocumentType.ID;
			}
		}

		// ========================================================================
		/// <summary>Determines whether or not a document's revision label should be increased during each check-in."</summary>
		/// <remarks>This settings is temporarily off - DMS ignores it.</remarks>
		public bool IncreaseRevisionOnQuickChange {
			get {
				return TheDocumentType.IncreaseRevisionOnQuickChange;
			}
			set {
				TheDocumentType.IncreaseRevisionOnQuickChange = value;
			}
		}

		// ========================================================================
		/// <summary>Gets or sets flag that specifies if document versions must be increased on release from WIP workflow.</summary>
		/// <remarks>Must be used together with ResetRevisionOnSetInitialState.</remarks>
		public bool IncreaseVersionOnInitialReleaseFromWA {
			get {
				// Each get and set queries for IAMDocumentType8 again. On a COM object that lacks
				// this interface, only these members fail, not the whole wrapper. Per the remarks,
				// this flag and IncreaseVersionOnInitialSubmit are meant to be set along with
				// ResetRevisionOnSetInitialState.
				return Utils.QueryInterface<IAMDocumentType8>(TheDocumentType).IncreaseVersionOnInitialReleaseFromWA;
			}
			set {
				Utils.QueryInterface<IAMDocumentType8>(TheDocumentType).IncreaseVersionOnInitialReleaseFromWA = value;
			}
		}

		// ========================================================================
		/// <summary>Gets or sets flag that specifies if document versions must be increased on the first submit to the WIP.</summary>
		/// <remarks>Must be used together with ResetRevisionOnSetInitialState.</remarks>
		public bool IncreaseVersionOnInitialSubmit {
			get {
				return Utils.QueryInterface<IAMDocumentType8>(TheDocumentType).IncreaseVersionOnInitialSubmit;
			}
			set {
				Utils.QueryInterface<IAMDocumentType8>(TheDocumentType).IncreaseVersionOnInitialSubmit = value;
			}
		}

		// ========================================================================
		/// <summary>Defines workflow state (released, published, WIP etc.) for derived and replaced documents.</summary>
		public DocumentWorkflowFlags InitialWFStateAfterDerive {
			get {
				return (DocumentWorkflowFlags)TheDocumentType.InitialWFStateAfterDerive;
			}
			set {
				TheDocumentType.InitialWFStateAfterDerive = (FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES)value;
			}
		}

		// ========================================================================
		/// <summary>Gets or sets initial workflow state for the new document created as a clone of the source document (AM-33372).</summary>
		public DocumentWorkflowFlags InitialWFStateAfterRestore {
			get {
				// IAMDocumentType10 is queried on each call, so this property works only where the
				// COM object supports that interface.
				return (DocumentWorkflowFlags)Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).InitialWFStateAfterRestore;
			}
			set {
				Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).InitialWFStateAfterRestore = (int)value;
			}
		}
		
		// ========================================================================
		/// <summary>Hybrid document types allow working with multi-page TIFF files.</summary>
		public bool IsHybrid {
			get {
				return TheDocumentType.IsHybrid;
			}
			set {
				TheDocumentType.IsHybrid = value;
			}
		}
		
		// ========================================================================
		/// <summary>A collection of local property sets.</summary>
		/// <seealso cref="BCPropertySet"/>
		public BCCollection<BCPropertySet> LocalPropertySets {
			get {
				return new BCCollection<BCPropertySet>(TheDocumentType.LocalPropertySets,
					Repository.GetWrapperFactory<BCPropertySet>());
			}
		}

		// ========================================================================
		/// <summary>Gets or sets main part extension mapping (only valid for GetNew/ImportAs methods)</summary>
		/// <remarks>Can be used to reset extension mapping or to check which extension mapping is used by main part
		/// after assignment (think about default value)</remarks>
		public BCExtensionMapping MainPartExtension {
			get {
				AMExtensionMapping mapping = TheDocumentType.MainPartExtension;
				// A null mapping is returned as null rather than wrapped. Per the remarks, reading
				// this after assignment shows which mapping the main part actually uses.
				return mapping == null ? null : Repository.GetWrapper<BCExtensionMapping>(mapping);
			}
			set {
				// Setting null clears the mapping, per the remarks. A non-null value is unwrapped
				// to the COM mapping and cast to AMExtensionMapping, because that is the type the
				// property takes.
				TheDocumentType.MainPartExtension = value == null ? null : (AMExtensionMapping)value.TheExtensionMapping;
			}
		}
		
		// ========================================================================
		/// <summary>Name (unique).</summary>
		public string Name { // Name = Index Dataset Name in TargetWorks
			get {
				// The name is read through Name but written through ChangeName, so reading and
				// writing use two different COM members.
				return TheDocumentType.Name;
			}
			set {
				// This goes through ChangeName rather than assigning Name, so a rename goes
				// through the COM object's own change operation. Per the summary, names must be
				// unique.
				TheDocumentType.ChangeName = value;
			}
		}

		// ========================================================================
		/// <summary>Returns a new document template.</summary>
		/// <remarks>
		/// If the name is not passed, its value is set equal to type name + Template.
		/// Wizards allow naming templates using other default algorithms (e.g. BMS Wizard: type name + ".").
		/// </remarks>
		/// <seealso cref="IAMDocumentTemplates"/>
		public BCDocumentTemplate NewDocumentTemplate() {
			// Passing null asks the COM side to choose the default name; per the remarks, that is
			// the type name plus "Template".
			return NewDocumentTemplate(null);
		}

		// ========================================================================
		/// <summary>Returns a new document template.</summary>
		/// <remarks>
		/// If the name is not passed, its value is set equal to type name + Template.
		/// Wizards allow naming templates using other default algorithms (e.g. BMS Wizard: type name + ".").
		/// </remarks>
		/// <seealso cref="IAMDocumentTemplates"/>
		/// <param name="name">The name of a new new document template.</param>
		public BCDocumentTemplate NewDocumentTemplate(string name) {
			// The new template is wrapped through the repository so callers never hold the raw COM
			// template.
			return Repository.GetWrapper<BCDocumentTemplate>(TheDocumentType.NewDocumentTemplate(name));
		}

		// ========================================================================
		/// <summary>Gets or sets preferable type of the workflow which can be applied to the new/derived documents.</summary>
		/// <remarks>When any document (new or derived) is released, the workflow, which is assigned to it depends
		/// on whether this property is set or not. If it is set (to the non-zero value), Meridian will look for the workflow
		/// with the same type among all workflow definitions pinned to the document type: the first one that is found will
		/// be used. Only workflows with Standard, Manufacturing and Revision sub-types are searched; you are responsible
		/// for ensuring that all definitions with desired workflow type are pinned to the document type (note that it is not
		/// important which one is proxied). If this property is set to zero then the earliest pinned available workflow is used.</remarks>
		public WorkflowKind PreferableWorkflowType {
			get {
				// Per the remarks, zero means use the earliest pinned available workflow. A
				// non-zero value picks the first pinned Standard, Manufacturing or Revision
				// definition of that type.
				return (WorkflowKind)Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).PreferableWorkflowType;
			}
			set {
				Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).PreferableWorkflowType = (int)value;
			}
		}

		// ========================================================================
		/// <summary>Defines behaviour of the document revision while this (existing) document is being replaced
		/// by the newly created document using GetNewFromExisting method.</summary>
		/// <remarks>Obsolete.</remarks>
		public bool ResetRevisionOnReplacement {
			get {
				return TheDocumentType.ResetRevisionOnReplacement;
			}
			set {
				TheDocumentType.ResetRevisionOnReplacement = value;
			}
		}
		
		// ========================================================================
		/// <summary>Revision behaviour is used when document with this document type is replaced.</summary>
		public RevisionBehavior RevisionBehaviorOnReplacement {
			get {
				// The COM member is spelled RevisionBehaviour while this property is
				// RevisionBehavior. IAMDocumentType7 is queried on each call.
				return (RevisionBehavior)Utils.QueryInterface<IAMDocumentType7>(TheDocumentType).RevisionBehaviourOnReplacement;
			}
			set {
				Utils.QueryInterface<IAMDocumentType7>(TheDocumentType).RevisionBehaviourOnReplacement = (int)value;
			}
		}

		// ========================================================================
		/// <summary>Gets (or sets) separator used by a type to separate pairs representing versions and names of
		/// macros used by versioning scheme (e.g. in Name Template macros) like:
		/// VersioningBracku12345uRevisionvBrackv56789v, where:
		/// u - sep1; v - sep2; VersioningBrack - macro name; 1234 - version label;
		/// Revision - macro name; 5678 - revision label</summary>
		/// <example>u for 'VersioningBrack12345Revision5678' case</example>
		public string Separator {
			get {
				return TheDocumentType.Separator;
			}
			set {
				TheDocumentType.Separator = value;
			}
		}
		
		// ========================================================================
		/// <summary>Defines how Title Block data will be updated for an initial file version.</summary>
		/// <remarks>This setting is temporarily off - DMS and applications ignore it.</remarks>
		public TitleBlockUpdateFlags TitleBlockUpdate {
			get {
				// The COM side stores these flags as an int. The casts in both directions keep the
				// enum's bit values unchanged, so any combination of flags survives a round trip.
				return (TitleBlockUpdateFlags) TheDocumentType.TitleBlockUpdateFlags;
			}
			set {
				TheDocumentType.TitleBlockUpdateFlags = (int) value;
			}
		}

		// ========================================================================
		/// <summary>Determines when the version for a new document will be created.</summary>
		public VersioningMoment VersioningNumberingMoment {
			get {
				return (VersioningMoment)TheDocumentType.VersioningNumberingMoment;
			}
			set {
				TheDocumentType.VersioningNumberingMoment = (int)value;
			}
		}

		// ========================================================================
		/// <summary>Determines the Versioning System used for the Document Type.</summary>
		public VersioningSystem VersioningNumberingSystem {
			get {
				return (VersioningSystem)TheDocumentType.VersioningNumberingSystem;
			}
			set {
				TheDocumentType.VersioningNumberingSystem = (int)value;
			}
		}
		
		// ========================================================================
		/// <summary>Behavior Flags (bit combination of AMDocumentWorkFlowControlConstants).</summary>
		/// <seealso cref="DocumentWorkflowControlFlags"/>
		public DocumentWorkflowControlFlags WorkFlowControlFlags {
			get {
				// This is the same int round trip as TitleBlockUpdate. Combined
				// DocumentWorkflowControlFlags bits go through unchanged.
				return (DocumentWorkflowControlFlags) TheDocumentType.WorkFlowControlFlags;
			}
			set {
				TheDocumentType.WorkFlowControlFlags = (int)value;
			}
		}

		// ========================================================================
		/// <summary>Gets or sets workflow definition that will be assigned to release state (it's a default workflow for document revisions).</summary>
		/// <remarks>Makes sense in case of non-linear (conditional) workflow.</remarks>
		public BCWorkflowDef WorkflowAfterDeriveReplace {
			get
			{
				var wfDef = Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).WorkflowAfterDeriveReplace;
				// A null definition means none is set and is returned as null rather than wrapped.
				return wfDef == null ? null : Repository.GetWrapper<BCWorkflowDef>(wfDef);
			}
			set {
				// Assigning null clears the definition on the COM object. Otherwise the wrapped
				// COM workflow definition is cast to AMWorkflowDef for the property.
				Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).WorkflowAfterDeriveReplace = value == null ? null : (AMWorkflowDef)value.TheWorkflowDef;
			}
		}

		// ========================================================================
		/// <summary>Gets or sets workflow definition that will be assigned to document after reverting back to this state.</summary>
		public BCWorkflowDef WorkflowAfterRevert {
			get {
				var wfDef = Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).WorkflowAfterRevert;
				// Null handling matches WorkflowAfterDeriveReplace: null is returned as null.
				return wfDef == null ? null : Repository.GetWrapper<BCWorkflowDef>(wfDef);
			}
			set {
				Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).WorkflowAfterRevert = value == null ? null : (AMWorkflowDef)value.TheWorkflowDef;
			}
		}

		// ========================================================================
		/// <summary>Gets collection of workflow definitions pinned to this document type and active.</summary>
		/// <returns>BCCollection with BCWorkflowDef classes</returns>
		/// <remarks>Workflow definitions with type AVWDT_PROJECT are not returned by this method.</remarks>
		public BCCollection<BCWorkflowDef> AvailableWorkflowDefinitions() {
			// With no argument, the filter is definitions for existing documents. Call the
			// overload with another WorkflowDefKind to list definitions for new documents.
			return AvailableWorkflowDefinitions(WorkflowDefKind.AVWDF_FOR_EXISTING_DOCUMENTS);
		}

		// ========================================================================
		/// <summary>Gets collection of workflow definitions pinned to this document type which can be <see cref="WorkflowDefKind">used for exising or new documents</see> and active.</summary>
		/// <param name="kind">Specifies the workflow definition kind to filter results.</param>
		/// <returns>BCCollection with BCWorkflowDef classes</returns>
		/// <remarks>Workflow definitions with type AVWDT_PROJECT are not returned by this method.</remarks>
		public BCCollection<BCWorkflowDef> AvailableWorkflowDefinitions(WorkflowDefKind kind) {
			// The kind goes through the indexed COM getter get_AvailableWorkflowDefinitions. The
			// result is returned as an editable BCCollection, built fresh on each call.
			return new BCCollection<BCWorkflowDef>(Utils.QueryInterface<IAMDocumentType10>(TheDocumentType).get_AvailableWorkflowDefinitions((int)kind), Repository.GetWrapperFactory<BCWorkflowDef>());
		}

		// ========================================================================
		/// <summary>Determines whether the first version of new document blank or not.</summary>
		/// <param name="level">Define if it is about revision or version.</param>
		/// <returns>First version blank.</returns>
		public bool IsBlankFirstVersion(VersioningLevel level) {
			// A COM property with a parameter shows up as get_/set_ methods, so the getter and
			// setter here are split into IsBlankFirstVersion and BlankFirstVersion.
			return TheDocumentType.get_BlankFirstVersion((int)level);
		}

		// ========================================================================
		/// <summary>Allows to determine whether the first version of new document should be blank or not.</summary>
		/// <param name="level">Allow setting for revision or version.</param>
		/// <param name="isBlank">First version blank.</param>
		public void BlankFirstVersion(VersioningLevel level, bool isBlank) {
			TheDocumentType.set_BlankFirstVersion((int)level, isBlank);
		}

		// ========================================================================
		/// <summary>Gets versioning numbering for level.</summary>
		/// <remarks>Part of the versioning numbering settings along with the 
		/// <see cref="VersioningNumberingMoment"/> property.</remarks>
		/// <param name="level">The versioning level, see <see cref="VersioningLevel"/>.</param>
		/// <returns>Value of <see cref="VersioningKind"/>.</returns>
		public VersioningKind GetVersioningNumbering(VersioningLevel level) {
			// This is kept per VersioningLevel, so revision and version numbering are read and
			// written on their own through the indexed get_/set_ pair.
			return (VersioningKind)TheDocumentType.get_VersioningNumbering((int)level);
		}

		// ========================================================================
		/// <summary>Sets versioning numbering for level.</summary>
		/// <remarks>Part of the versioning numbering settings along with the 
		/// <see cref="VersioningNumberingMoment"/> property.</remarks>
		/// <param name="level">The versioning level, see <see cref="VersioningLevel"/>.</param>
		/// <param name="kind">Value of <see cref="VersioningKind"/>.</param>
		public void SetVersioningNumbering(VersioningLevel level, VersioningKind kind) {
			TheDocumentType.set_VersioningNumbering((int)level, (int)kind);
		}
	}
}
