/*
 * Serves as the component base for extensions: a host drives it through three explicit interfaces,
 * and it turns the host's callbacks into public events. For cancellable steps it turns the
 * subscribers' answers back into a bool result or ref values. The host first calls
 * OnDataInitialize, which stores the host and wires the command items set up in the designer to
 * relay methods here. Later it calls OnDataRelease, which clears both, and ExtensionHost throws
 * outside that window. Each before-callback builds one args object that all subscribers share,
 * returns true unless Cancel ends up set, and returns true when nobody subscribed. Static helpers
 * attach or detach a registered extension by name on classes, document types, folder types and
 * work area templates, and skip the step when it is already done.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using AMOM = FenveTor.IxvoRa.Interop.AMOm;
using AMSO = FenveTor.IxvoRa.Interop.AMAutoSO;
using FenveTor.IxvoRa.Meridian.Client;
using FenveTor.IxvoRa.Meridian.Extensions;
using FenveTor.IxvoRa.Meridian.Factory;
using FenveTor.IxvoRa.Meridian.Interface;
using FenveTor.IxvoRa.Meridian.Properties;
using FenveTor.IxvoRa.Meridian.Scripting;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Design
{
	/// <summary>
	/// The base class for all Meridian client extensions.
	/// </summary>
	public class BCExtension : Component, IBCExtension, IBCExtensionBehavior, IBCHybridExtension
	{
		#region Fields

		/// <summary>
		/// Menu items filled in by the designer. The field is readonly, so the reference never
		/// changes, and OnDataInitialize and release always walk the same list, pairing each
		/// subscription with its removal. Entries may be plain commands or groups that hold one
		/// level of sub-commands.
		/// </summary>
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "It's safe here.")]
		private readonly List<BCExtensionCommandItem> _commands =
			new List<BCExtensionCommandItem>();
		/// <summary>
		/// Prefix built once per instance from the runtime type, so a subclass
		/// Sample.Tools.MyExtension yields "[Sample.Tools.MyExtension] " with a trailing space.
		/// </summary>
		private readonly string _traceId;
		/// <summary>
		/// Host handed in by OnDataInitialize. It is null before that call, after OnDataRelease and
		/// after a failed initialization, and that null state is exactly what ThrowIfNotInitialized
		/// tests.
		/// </summary>
		private IBCExtensionHost _extensionHost;

		#endregion // Fields

		#region Trace

		/// <summary>
		/// Static, so one switch is shared by all instances and all subclasses, because the factory
		/// is given BCExtension rather than the runtime type.
		/// </summary>
		private static readonly BooleanSwitch TraceSwitch = BCTraceSwitchFactory.CreateInstance<BCExtension>();

		#endregion // Trace

		#region Constructors

		/// <summary>
		/// Creates a new instance of the class.
		/// </summary>
		public BCExtension()
		{
			// GetType() returns the most derived type even inside the base constructor, so the
			// prefix names the concrete subclass.
			_traceId = "[" + GetType().FullName + "] ";
		}

		#endregion // Constructors

		#region Properties (Reflection)

		/// <summary>
		/// Hidden from the property grid because it only has a value between OnDataInitialize and
		/// OnDataRelease; reading it outside that window throws.
		/// </summary>
		[Browsable(false)]
		public IBCExtensionHost ExtensionHost
		{
			get
			{
				// Fails fast with InvalidOperationException rather than handing back null, so code
				// that reads the host never has to test for null itself.
				ThrowIfNotInitialized();
				return _extensionHost;
			}
		}

		/// <summary>
		/// Virtual so a subclass can tighten or replace the readiness rule; the base rule only
		/// checks that a host has been stored.
		/// </summary>
		protected virtual void ThrowIfNotInitialized()
		{
			if (_extensionHost == null)
			{
				// The message is a resource format string filled with the runtime type's full
				// name, so the error names the concrete extension that was used too early.
				throw new InvalidOperationException(String.Format(Resources.InvalidOperation_UIExtension_NotInitialized, GetType().FullName));
			}
		}

		#endregion // Properties (Reflection)

		#region Methods (static)

		/// <summary>
		/// Adds the extension to the specified class.
		/// </summary>
		/// <param name="environment">The Meridian environment.</param>
		/// <param name="extensionRef">The extension assembly.</param>
		/// <param name="type">The class to add the extension to.</param>
		public static void AddExtensionToClass(BCEnvironment environment, BCComRef extensionRef, ObjectKind type)
		{
			// Both reference arguments are dereferenced below; the enum argument needs no null
			// check.
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}

			// Maps the enum value to a class name through reflection: type.ToString() gives the
			// member name, GetField finds that enum field, and the Name of its ObjectTypeAttribute
			// is the class name searched for in the meta store.
			string className = ((ObjectTypeAttribute)Attribute.GetCustomAttribute(typeof(ObjectKind).GetField(type.ToString()), typeof(ObjectTypeAttribute))).Name;
			// Reaches the meta store through the environment's persistence interface and fetches
			// the class with that name; its UIExtensions collection is what the rest of the method
			// probes and extends.
			AMOM.AMClass amClass = ((AMOM.IAMMetaStore)Utils.QueryInterface<AMOM.IPersistAMMetaStore>(environment.TheEnvironment).AMMetaStore).GetClassWithName(className);
			// Assigned on both the success path and the handled failure path of the try, so it is
			// definitely set before the test below.
			bool exists;
			// Presence is found by asking for the extension by name and reading one particular
			// failure as absence; no throw means it is already attached.
			try
			{
				// The returned object is discarded; only whether this call throws matters.
				amClass.GetUIExtensionWithName(extensionRef.Name);
				exists = true;
			}
			catch (MeridianException ex)
			{
				// The COM error travels as the wrapper's inner exception; if there is no inner
				// COMException, control falls to the rethrow.
				COMException comEx = ex.InnerException as COMException;
				// Only this one error code is read as "not attached". Any other code propagates,
				// so unrelated COM failures are not mistaken for absence and do not trigger an
				// add.
				if (comEx != null && comEx.ErrorCode == -2147217318)
				{
					exists = false;
				}
				else
				{
					// A bare throw keeps the original stack trace for the caller.
					throw;
				}
			}
			// Adding only when absent means repeated calls for the same name leave one entry; a
			// second call does nothing.
			if (exists == false)
			{
				// Appends to the same class-level collection that the probe above searched by
				// name.
				AMOM.AMTableViewCollection tableViewCollection = amClass.UIExtensions;
				// The COM reference object itself is added, not its name; the probe and later
				// removals identify it by extensionRef.Name.
				object tableView = extensionRef.TheComRef;
				// Add takes all four arguments by ref, which needs assignable locals; the three
				// trailing ones are passed as null.
				object reserved1 = null;
				object reserved2 = null;
				object reserved3 = null;
				// After this call the name probe succeeds, so a later call for the same extension
				// skips the branch.
				tableViewCollection.Add(ref tableView, ref reserved1, ref reserved2, ref reserved3);
			}
		}

		/// <summary>
		/// Adds the extension to the specified document type.
		/// </summary>
		/// <param name="environment">The Meridian environment.</param>
		/// <param name="extensionRef">The extension assembly.</param>
		/// <param name="type">The document type to add the extension to.</param>
		public static void AddExtensionToDocumentType(BCEnvironment environment, BCComRef extensionRef, BCDocumentType type)
		{
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}
			// Unlike the class variant, the target here is a reference type and is checked for
			// null as well.
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// Works on the document type's LocalUIExtensions. Both the probe and the add use this
			// one collection, so presence is judged only there.
			AMOM.AMTableViewCollection tableViewCollection = type.TheDocumentType.LocalUIExtensions;
			bool exists;
			try
			{
				// Item takes its key by ref as object, so the name is first boxed into a local.
				object key = extensionRef.Name;
				// Here absence is signalled by KeyNotFoundException rather than by a COM error
				// code, so the catch differs from the class-based helpers.
				tableViewCollection.Item(ref key);
				exists = true;
			}
			catch (KeyNotFoundException)
			{
				// Any other exception type propagates unchanged, and nothing is added.
				exists = false;
			}
			// Same add-if-absent rule: repeated calls add the reference once.
			if (exists == false)
			{
				object tableView = extensionRef.TheComRef;
				object reserved1 = null;
				object reserved2 = null;
				object reserved3 = null;
				tableViewCollection.Add(ref tableView, ref reserved1, ref reserved2, ref reserved3);
			}
		}

		/// <summary>
		/// Adds the extension to the specified folder type.
		/// </summary>
		/// <param name="environment">The Meridian environment.</param>
		/// <param name="extensionRef">The extension assembly.</param>
		/// <param name="type">The folder type to add the extension to.</param>
		public static void AddExtensionToFolderType(BCEnvironment environment, BCComRef extensionRef, BCFolderType type)
		{
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// A folder type is handled through its backing class, so from here on the steps match
			// AddExtensionToClass.
			AMOM.AMClass amClass = type.TheFolderType.AMClass;
			bool exists;
			try
			{
				// The same probe by exception as for classes; the return value is ignored.
				amClass.GetUIExtensionWithName(extensionRef.Name);
				exists = true;
			}
			catch (MeridianException ex)
			{
				COMException comEx = ex.InnerException as COMException;
				// The same single error code means absent; any other failure is rethrown and stops
				// the add.
				if (comEx != null && comEx.ErrorCode == -2147217318)
				{
					exists = false;
				}
				else
				{
					throw;
				}
			}
			// Adds only on absence, so repeated registration is a no-op.
			if (exists == false)
			{
				AMOM.AMTableViewCollection tableViewCollection = amClass.UIExtensions;
				object tableView = extensionRef.TheComRef;
				object reserved1 = null;
				object reserved2 = null;
				object reserved3 = null;
				tableViewCollection.Add(ref tableView, ref reserved1, ref reserved2, ref reserved3);
			}
		}

		/// <summary>
		/// Adds the extension to the specified work area template.
		/// </summary>
		/// <param name="environment">The Meridian environment.</param>
		/// <param name="extensionRef">The extension assembly.</param>
		/// <param name="template">The work area template to add the extension to.</param>
		public static void AddExtensionToWPTemplate(BCEnvironment environment, BCComRef extensionRef, BCWorkPackageTemplate template)
		{
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}
			if (template == null)
			{
				throw new ArgumentNullException("template");
			}

			// Work area templates also expose a backing class, so the extension lands in that
			// class's UIExtensions collection.
			AMOM.AMClass amClass = template.TheWorkPackageTemplate.AMClass;
			bool exists;
			try
			{
				// Probe by name; a normal return means already attached.
				amClass.GetUIExtensionWithName(extensionRef.Name);
				exists = true;
			}
			catch (MeridianException ex)
			{
				COMException comEx = ex.InnerException as COMException;
				// The same error-code test as the other class-based helpers.
				if (comEx != null && comEx.ErrorCode == -2147217318)
				{
					exists = false;
				}
				else
				{
					throw;
				}
			}
			// Same add-if-absent rule as the other helpers.
			if (exists == false)
			{
				AMOM.AMTableViewCollection tableViewCollection = amClass.UIExtensions;
				object tableView = extensionRef.TheComRef;
				object reserved1 = null;
				object reserved2 = null;
				object reserved3 = null;
				tableViewCollection.Add(ref tableView, ref reserved1, ref reserved2, ref reserved3);
			}
		}

		/// <summary>
		/// Removes the extension from the specified class.
		/// </summary>
		/// <param name="environment">The Meridian environment.</param>
		/// <param name="extensionRef">The extension assembly.</param>
		/// <param name="type">The class to remove the extension from.</param>
		public static void RemoveExtensionFromClass(BCEnvironment environment, BCComRef extensionRef, ObjectKind type)
		{
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}

			// Same reflection lookup from enum member to class name as in AddExtensionToClass.
			string className = ((ObjectTypeAttribute)Attribute.GetCustomAttribute(typeof(ObjectKind).GetField(type.ToString()), typeof(ObjectTypeAttribute))).Name;
			// Casts the environment to its persistence interface and the meta store to
			// IAMMetaStore, then fetches the class by name.
			AMOM.AMClass amClass = ((AMOM.IAMMetaStore)((AMOM.IPersistAMMetaStore)environment.TheEnvironment).AMMetaStore).GetClassWithName(className);
			// Wraps the raw class in a BCClass taken from the extension reference's repository, so
			// removal goes through the BCCollection API rather than the COM collection.
			DoRemoveFromClass(extensionRef.Repository.GetWrapper<BCClass>(amClass), extensionRef);
		}

		/// <summary>
		/// Removes the extension from the specified document type.
		/// </summary>
		/// <param name="environment">The environment.</param>
		/// <param name="extensionRef">The extension assembly.</param>
		/// <param name="type">The type.</param>
		public static void RemoveExtensionFromDocumentType(BCEnvironment environment, BCComRef extensionRef, BCDocumentType type)
		{
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// Uses LocalUIExtensions, the same collection AddExtensionToDocumentType writes to.
			BCCollection<BCComRef> uiExtensions = type.LocalUIExtensions;
			// Checking first makes removing an absent name a no-op; removal is keyed by the
			// extension's name.
			if (uiExtensions.Contains(extensionRef.Name))
			{
				uiExtensions.Remove(extensionRef.Name);
			}
		}

		/// <summary>
		/// Removes the extension from the specified folder type.
		/// </summary>
		/// <param name="environment">The environment.</param>
		/// <param name="extensionRef">The extension assembly.</param>
		/// <param name="type">The type.</param>
		public static void RemoveExtensionFromFolderType(BCEnvironment environment, BCComRef extensionRef, BCFolderType type)
		{
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// Folder types are removed through their backing class, mirroring the add path.
			AMOM.AMClass amClass = type.TheFolderType.AMClass;
			// The BCClass wrapper here comes from the environment's repository.
			DoRemoveFromClass(environment.Repository.GetWrapper<BCClass>(amClass), extensionRef);
		}

		/// <summary>
		/// Removes the extension from the specified work area template.
		/// </summary>
		/// <param name="environment">The environment.</param>
		/// <param name="extensionRef">The extension assembly.</param>
		/// <param name="template">The template.</param>
		public static void RemoveExtensionFromWPTemplate(BCEnvironment environment, BCComRef extensionRef, BCWorkPackageTemplate template)
		{
			if (environment == null)
			{
				throw new ArgumentNullException("environment");
			}
			if (extensionRef == null)
			{
				throw new ArgumentNullException("extensionRef");
			}
			if (template == null)
			{
				throw new ArgumentNullException("template");
			}

			// Templates are likewise handled through their backing class.
			AMOM.AMClass amClass = template.TheWorkPackageTemplate.AMClass;
			// Delegates to the shared class removal with a wrapper from the environment's
			// repository.
			DoRemoveFromClass(environment.Repository.GetWrapper<BCClass>(amClass), extensionRef);
		}

		/// <summary>
		/// Shared removal step for each class-backed target: it looks the extension up by name in
		/// the class's UI extensions and removes it only if present, so a second call does nothing.
		/// </summary>
		private static void DoRemoveFromClass(BCClass objectClass, BCComRef extensionRef)
		{
			BCCollection<BCComRef> uiExtensions = objectClass.UIExtensions;
			if (uiExtensions.Contains(extensionRef.Name))
			{
				uiExtensions.Remove(extensionRef.Name);
			}
		}

		#endregion // Methods (static)

		#region Workflow

		/// <summary>
		/// Occurs when the workflow state for a document is being changed.
		/// </summary>
		[Category("BC Meridian Workflow")]
		[Description("Occurs when the workflow state for a document is being changed.")]
		public event EventHandler<CancelWorkflowStateChangeEventArgs> BeforeChangeWFState;

		/// <summary>
		/// Occurs when the workflow state for a document has been changed.
		/// </summary>
		[Category("BC Meridian Workflow")]
		[Description("Occurs when the workflow state for a document has been changed.")]
		public event EventHandler<WorkflowStateChangeEventArgs> AfterChangeWFState;

		/// <summary>
		/// Host callback before a workflow state change. With subscribers, one args object carries
		/// the proposed to-do person and comment through each handler; their final values go back
		/// to the ref parameters, and the result is true unless a handler left Cancel set. With
		/// none, the refs stay as passed and the change proceeds.
		/// </summary>
		bool IBCExtension.OnWorkflowStateChanging(BCDocument document, DocumentWorkflowFlags source, DocumentWorkflowFlags target, ref string todoPerson, ref string comment)
		{
			// Copies the delegate to a local so that if another thread removes the last handler
			// between the null check and the call, the call still has a non-null delegate.
			EventHandler<CancelWorkflowStateChangeEventArgs> beforeChangeWFState = BeforeChangeWFState;
			if (beforeChangeWFState != null)
			{
				CancelWorkflowStateChangeEventArgs args = new CancelWorkflowStateChangeEventArgs(document, source, target, todoPerson, comment);
				// Handlers run in subscription order on the same args object, so a later handler
				// sees, and may undo, an earlier handler's Cancel or edits; the last write wins.
				beforeChangeWFState(this, args);
				// Copied back before the result is decided, so the host receives the handler's
				// person and comment even when the change is vetoed.
				todoPerson = args.Person;
				comment = args.Comment;
				// Inverts Cancel: true tells the host to go ahead.
				return !args.Cancel;
			}
			else
			{
				// No subscribers means no veto.
				return true;
			}
		}

		/// <summary>
		/// Notification after the state change; the event cannot cancel or alter anything and is
		/// skipped when nobody subscribed.
		/// </summary>
		void IBCExtension.OnWorkflowStateChanged(BCDocument document, DocumentWorkflowFlags source, DocumentWorkflowFlags target, string todoPerson)
		{
			EventHandler<WorkflowStateChangeEventArgs> afterChangeWFState = AfterChangeWFState;
			if (afterChangeWFState != null)
			{
				afterChangeWFState(this, new WorkflowStateChangeEventArgs(document, source, target, todoPerson));
			}
		}

		/// <summary>
		/// Occurs when the workflow to-do person for a document is being changed.
		/// </summary>
		[Category("BC Meridian Workflow")]
		[Description("Occurs when the workflow to-do person for a document is being changed.")]
		public event EventHandler<CancelWorkflowPersonChangeEventArgs> BeforeChangeWFPerson;

		/// <summary>
		/// Occurs when the workflow to-do person for a document has been changed.
		/// </summary>
		[Category("BC Meridian Workflow")]
		[Description("Occurs when the workflow to-do person for a document has been changed.")]
		public event EventHandler<WorkflowPersonChangeEventArgs> AfterChangeWFPerson;

		/// <summary>
		/// Same pattern as the state-change callback, limited to the to-do person: handlers can
		/// rewrite the person and the comment through the args, and both come back through the
		/// refs.
		/// </summary>
		bool IBCExtension.OnWorkflowToDoPersonChanging(BCDocument document, ref string todoPerson, ref string comment)
		{
			EventHandler<CancelWorkflowPersonChangeEventArgs> beforeChangeWFPerson = BeforeChangeWFPerson;
			if (beforeChangeWFPerson != null)
			{
				// Seeded with the host's proposed person and comment, so untouched args return
				// them unchanged.
				CancelWorkflowPersonChangeEventArgs args = new CancelWorkflowPersonChangeEventArgs(document, todoPerson, comment);
				beforeChangeWFPerson(this, args);
				todoPerson = args.Person;
				comment = args.Comment;
				// True means proceed.
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Reports the person now in effect; nothing flows back.
		/// </summary>
		void IBCExtension.OnWorkflowToDoPersonChanged(BCDocument document, string todoPerson)
		{
			EventHandler<WorkflowPersonChangeEventArgs> afterChangeWFPerson = AfterChangeWFPerson;
			if (afterChangeWFPerson != null)
			{
				afterChangeWFPerson(this, new WorkflowPersonChangeEventArgs(document, todoPerson));
			}
		}

		/// <summary>
		/// Occurs when the workflow manager for a document is being changed.
		/// </summary>
		[Category("BC Meridian Workflow")]
		[Description("Occurs when the workflow manager for a document is being changed.")]
		public event EventHandler<CancelWorkflowPersonChangeEventArgs> BeforeChangeWFManager;

		/// <summary>
		/// Occurs when the workflow manager for a document has been changed.
		/// </summary>
		[Category("BC Meridian Workflow")]
		[Description("Occurs when the workflow manager for a document has been changed.")]
		public event EventHandler<WorkflowPersonChangeEventArgs> AfterChangeWFManager;

		/// <summary>
		/// Manager changes reuse the person-change args type; the manager travels in the args'
		/// Person property both ways.
		/// </summary>
		bool IBCExtension.OnWorkflowManagerChanging(BCDocument document, ref string manager, ref string comment)
		{
			EventHandler<CancelWorkflowPersonChangeEventArgs> beforeChangeWFManager = BeforeChangeWFManager;
			if (beforeChangeWFManager != null)
			{
				CancelWorkflowPersonChangeEventArgs args = new CancelWorkflowPersonChangeEventArgs(document, manager, comment);
				beforeChangeWFManager(this, args);
				// Person holds the manager here, because the args class is shared with the to-do
				// person callback.
				manager = args.Person;
				comment = args.Comment;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Notification with the new manager; the after-event cannot cancel.
		/// </summary>
		void IBCExtension.OnWorkflowManagerChanged(BCDocument document, string manager)
		{
			EventHandler<WorkflowPersonChangeEventArgs> afterChangeWFManager = AfterChangeWFManager;
			if (afterChangeWFManager != null)
			{
				afterChangeWFManager(this, new WorkflowPersonChangeEventArgs(document, manager));
			}
		}

		/// <summary>
		/// Occurs when the workflow for a document is being revoked.
		/// </summary>
		[Category("BC Meridian Workflow")]
		[Description("Occurs when the workflow for a document is being revoked.")]
		public event EventHandler<CancelDocumentEventArgs> BeforeRevokeWF;

		/// <summary>
		/// Occurs when the workflow for a document has been revoked.
		/// </summary>
		[Category("BC Meridian Workflow")]
		[Description("Occurs when the workflow for a document has been revoked.")]
		public event EventHandler<DocumentEventArgs> AfterRevokeWF;

		/// <summary>
		/// Revocation carries only the document, so a handler can veto but cannot change anything
		/// else.
		/// </summary>
		bool IBCExtension.OnWorkflowRevoking(BCDocument document)
		{
			EventHandler<CancelDocumentEventArgs> beforeRevokeWF = BeforeRevokeWF;
			if (beforeRevokeWF != null)
			{
				CancelDocumentEventArgs args = new CancelDocumentEventArgs(document);
				beforeRevokeWF(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After revocation; raised only when someone subscribed.
		/// </summary>
		void IBCExtension.OnWorkflowRevoked(BCDocument document)
		{
			EventHandler<DocumentEventArgs> afterRevokeWF = AfterRevokeWF;
			if (afterRevokeWF != null)
			{
				afterRevokeWF(this, new DocumentEventArgs(document));
			}
		}

		/// <summary>
		/// Occurs when the wizard pages of a workflow transition are being initiated.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when the wizard pages of a workflow transition are being initiated.")]
		public event EventHandler<CancelWorkflowTransitionEventArgs> InitializeWizard;

		/// <summary>
		/// Occurs when the wizard pages of a workflow transition have been completed.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when the wizard pages of a workflow transition have been completed.")]
		public event EventHandler<WorkflowTransitionEventArgs> TerminateWizard;

		/// <summary>
		/// Occurs when a workflow transition is being executed.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when a workflow transition is being executed.")]
		public event EventHandler<CancelWorkflowTransitionExecuteEventArgs> BeforeExecuteTransition;

		/// <summary>
		/// Occurs when a workflow transition has been executed.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when a workflow transition has been executed.")]
		public event EventHandler<WorkflowTransitionExecuteEventArgs> AfterExecuteTransition;

		/// <summary>
		/// Occurs when the workflow for a document is being rerouted.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when the workflow for a document is being rerouted.")]
		public event EventHandler<CancelWorkflowRerouteEventArgs> BeforeReroute;

		/// <summary>
		/// Occurs when the workflow for a document has been rerouted.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when the workflow for a document has been rerouted.")]
		public event EventHandler<WorkflowRerouteEventArgs> AfterReroute;

		/// <summary>
		/// Occurs when a new revision of a document is being created.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when a new revision of a document is being created.")]
		public event EventHandler<CancelWorkflowRevisionEventArgs> BeforeNewRevision;

		/// <summary>
		/// Occurs when a new revision of a document has been created.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when a new revision of a document has been created.")]
		public event EventHandler<WorkflowRevisionEventArgs> AfterNewRevision;

		/// <summary>
		/// Occurs when workflow to-do persons for a document are being assigned.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when workflow to-do persons for a document are being assigned.")]
		public event EventHandler<CancelWorkflowPersonsAssignEventArgs> BeforeAssignToDoPersons;

		/// <summary>
		/// Occurs when workflow to-do persons for a document have been assigned.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when workflow to-do persons for a document have been assigned.")]
		public event EventHandler<WorkflowPersonsAssignEventArgs> AfterAssignToDoPersons;

		/// <summary>
		/// Occurs when workflow managers for a document are being assigned.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when workflow managers for a document are being assigned.")]
		public event EventHandler<CancelWorkflowPersonsAssignEventArgs> BeforeAssignManagers;

		/// <summary>
		/// Occurs when workflow managers for a document have been assigned.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when workflow managers for a document have been assigned.")]
		public event EventHandler<WorkflowPersonsAssignEventArgs> AfterAssignManagers;

		/// <summary>
		/// Occurs when the wizard pages of a workflow transition are shown.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when the wizard pages of a workflow transition are shown.")]
		public event EventHandler<WorkflowTransitionPagesEventArgs> GetTransitionPages;

		/// <summary>
		/// Occurs when the wizard pages of a project workflow transition are shown.
		/// </summary>
		[Category("BC Meridian Workflow (Configurable)")]
		[Description("Occurs when the wizard pages of a project workflow transition are shown.")]
		public event EventHandler<ProjectWorkflowTransitionPagesEventArgs> GetProjectTransitionPages;

		/// <summary>
		/// Collects wizard pages for a workflow transition. With subscribers, handlers add to the
		/// args' Pages list and the method returns an array of them, possibly empty; with none it
		/// returns null, so the caller must handle both null and an empty list.
		/// </summary>
		IList<IBCPage> IBCExtension.OnWorkflowGetTransitionPages(BCWorkflowTransition transition)
		{
			EventHandler<WorkflowTransitionPagesEventArgs> getTransitionPages = GetTransitionPages;
			if (getTransitionPages != null)
			{
				WorkflowTransitionPagesEventArgs pagesArgs = new WorkflowTransitionPagesEventArgs(transition);
				getTransitionPages(this, pagesArgs);
				// ToArray makes a new array, so later changes to the args list do not reach the
				// returned pages.
				return pagesArgs.Pages.ToArray();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Project-workflow counterpart of the transition pages callback, with the same rule: null
		/// when unsubscribed, otherwise an array that may be empty.
		/// </summary>
		IList<IBCPage> IBCExtension.OnProjectWorkflowGetTransitionPages(BCProjectWorkflowTransition transition)
		{
			EventHandler<ProjectWorkflowTransitionPagesEventArgs> getProjectTransitionPages = GetProjectTransitionPages;
			if (getProjectTransitionPages != null)
			{
				ProjectWorkflowTransitionPagesEventArgs pagesArgs = new ProjectWorkflowTransitionPagesEventArgs(transition);
				getProjectTransitionPages(this, pagesArgs);
				// The array is a copy of the list the handlers filled.
				return pagesArgs.Pages.ToArray();
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Veto point before the transition wizard opens; only Cancel is read back.
		/// </summary>
		bool IBCExtension.OnWorkflowWizardLoad(BCDocument document, BCWorkflowTransition transition)
		{
			EventHandler<CancelWorkflowTransitionEventArgs> initializeWizard = InitializeWizard;
			if (initializeWizard != null)
			{
				CancelWorkflowTransitionEventArgs wizardArgs = new CancelWorkflowTransitionEventArgs(document, transition);
				initializeWizard(this, wizardArgs);
				return !wizardArgs.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Paired call when the transition wizard closes; nothing flows back to the host.
		/// </summary>
		void IBCExtension.OnWorkflowWizardClose(BCDocument document, BCWorkflowTransition transition)
		{
			EventHandler<WorkflowTransitionEventArgs> terminateWizard = TerminateWizard;
			if (terminateWizard != null)
			{
				terminateWizard(this, new WorkflowTransitionEventArgs(document, transition));
			}
		}

		/// <summary>
		/// Before a transition executes. The to-do and manager lists are handed to the args as
		/// given, and only the comment is written back through a ref.
		/// </summary>
		bool IBCExtension.OnWorkflowTransitionExecuting(BCDocument document, BCWorkflowTransition transition, List<string> todoPersons, List<string> managers, ref string comment)
		{
			EventHandler<CancelWorkflowTransitionExecuteEventArgs> beforeExecuteTransition = BeforeExecuteTransition;
			if (beforeExecuteTransition != null)
			{
				CancelWorkflowTransitionExecuteEventArgs args = new CancelWorkflowTransitionExecuteEventArgs(document, transition, todoPersons, managers, comment);
				beforeExecuteTransition(this, args);
				// Written back even if a handler cancels.
				comment = args.Comment;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After execution, the final persons, managers and comment reach handlers as read-only
		/// sequences.
		/// </summary>
		void IBCExtension.OnWorkflowTransitionExecuted(BCDocument document, BCWorkflowTransition transition, IEnumerable<string> todoPersons, IEnumerable<string> managers, string comment)
		{
			EventHandler<WorkflowTransitionExecuteEventArgs> afterExecuteTransition = AfterExecuteTransition;
			if (afterExecuteTransition != null)
			{
				afterExecuteTransition(this, new WorkflowTransitionExecuteEventArgs(document, transition, todoPersons, managers, comment));
			}
		}

		/// <summary>
		/// Before a reroute, handlers may replace both the comment and the target state; both come
		/// back through the refs.
		/// </summary>
		bool IBCExtension.OnWorkflowRerouting(BCDocument document, ref BCWorkflowState target, List<string> todoPersons, ref string comment)
		{
			EventHandler<CancelWorkflowRerouteEventArgs> beforeReroute = BeforeReroute;
			if (beforeReroute != null)
			{
				CancelWorkflowRerouteEventArgs args = new CancelWorkflowRerouteEventArgs(document, target, todoPersons, comment);
				beforeReroute(this, args);
				comment = args.Comment;
				// Target is copied back whatever Cancel says, so the host sees the handler's
				// chosen state in both outcomes.
				target = args.Target;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Notification with the state actually used and the assigned persons.
		/// </summary>
		void IBCExtension.OnWorkflowRerouted(BCDocument document, BCWorkflowState target, IEnumerable<string> todoPersons, string comment)
		{
			EventHandler<WorkflowRerouteEventArgs> afterReroute = AfterReroute;
			if (afterReroute != null)
			{
				afterReroute(this, new WorkflowRerouteEventArgs(document, target, todoPersons, comment));
			}
		}

		/// <summary>
		/// Before a new revision is created during a transition; only the comment is editable.
		/// </summary>
		bool IBCExtension.OnWorkflowRevisionCreating(BCDocument document, BCWorkflowTransition transition, ref string comment)
		{
			EventHandler<CancelWorkflowRevisionEventArgs> beforeNewRevision = BeforeNewRevision;
			if (beforeNewRevision != null)
			{
				CancelWorkflowRevisionEventArgs args = new CancelWorkflowRevisionEventArgs(document, transition, comment);
				beforeNewRevision(this, args);
				comment = args.Comment;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the revision exists; receives the final comment.
		/// </summary>
		void IBCExtension.OnWorkflowRevisionCreated(BCDocument document, BCWorkflowTransition transition, string comment)
		{
			EventHandler<WorkflowRevisionEventArgs> afterNewRevision = AfterNewRevision;
			if (afterNewRevision != null)
			{
				afterNewRevision(this, new WorkflowRevisionEventArgs(document, transition, comment));
			}
		}

		/// <summary>
		/// Before to-do persons are assigned. The comment comes back through the ref; the list is
		/// handed to the args and has no write-back step here.
		/// </summary>
		bool IBCExtension.OnWorkflowToDoPersonsAssigning(BCDocument document, List<string> todoPersons, ref string comment)
		{
			EventHandler<CancelWorkflowPersonsAssignEventArgs> beforeAssignToDoPersons = BeforeAssignToDoPersons;
			if (beforeAssignToDoPersons != null)
			{
				CancelWorkflowPersonsAssignEventArgs args = new CancelWorkflowPersonsAssignEventArgs(document, todoPersons, comment);
				beforeAssignToDoPersons(this, args);
				comment = args.Comment;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After assignment; the persons arrive as a read-only sequence.
		/// </summary>
		void IBCExtension.OnWorkflowToDoPersonsAssigned(BCDocument document, IEnumerable<string> todoPersons, string comment)
		{
			EventHandler<WorkflowPersonsAssignEventArgs> afterAssignToDoPersons = AfterAssignToDoPersons;
			if (afterAssignToDoPersons != null)
			{
				afterAssignToDoPersons(this, new WorkflowPersonsAssignEventArgs(document, todoPersons, comment));
			}
		}

		/// <summary>
		/// Managers variant of the assignment callback, sharing the same args type as the to-do
		/// persons case.
		/// </summary>
		bool IBCExtension.OnWorkflowManagersAssigning(BCDocument document, List<string> managers, ref string comment)
		{
			EventHandler<CancelWorkflowPersonsAssignEventArgs> beforeAssignManagers = BeforeAssignManagers;
			if (beforeAssignManagers != null)
			{
				CancelWorkflowPersonsAssignEventArgs args = new CancelWorkflowPersonsAssignEventArgs(document, managers, comment);
				beforeAssignManagers(this, args);
				comment = args.Comment;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After managers are assigned; notification only.
		/// </summary>
		void IBCExtension.OnWorkflowManagersAssigned(BCDocument document, IEnumerable<string> managers, string comment)
		{
			EventHandler<WorkflowPersonsAssignEventArgs> afterAssignManagers = AfterAssignManagers;
			if (afterAssignManagers != null)
			{
				afterAssignManagers(this, new WorkflowPersonsAssignEventArgs(document, managers, comment));
			}
		}

		#endregion // Workflow

		#region Security

		/// <summary>
		/// Occurs when a new role assignment is being added.
		/// </summary>
		[Category("BC Meridian Security")]
		[Description("Occurs when a new role assignment is being added.")]
		public event EventHandler<CancelUserRoleEventArgs> BeforeAddUserRole;

		/// <summary>
		/// Occurs when a new role assignment has been added.
		/// </summary>
		[Category("BC Meridian Security")]
		[Description("Occurs when a new role assignment has been added.")]
		public event EventHandler<UserRoleEventArgs> AfterAddUserRole;

		/// <summary>
		/// Occurs when a new role assignment is being removed.
		/// </summary>
		[Category("BC Meridian Security")]
		[Description("Occurs when a new role assignment is being removed.")]
		public event EventHandler<CancelUserRoleEventArgs> BeforeRemoveUserRole;

		/// <summary>
		/// Occurs when a new role assignment has been removed.
		/// </summary>
		[Category("BC Meridian Security")]
		[Description("Occurs when a new role assignment has been removed.")]
		public event EventHandler<UserRoleEventArgs> AfterRemoveUserRole;

		/// <summary>
		/// Occurs when the option "Inherit From Parent Folder" is being changed.
		/// </summary>
		[Category("BC Meridian Security")]
		[Description("Occurs when the option \"Inherit From Parent Folder\" is being changed.")]
		public event EventHandler<CancelInheritFromParentEventArgs> BeforeSetInheritFromParent;

		/// <summary>
		/// Occurs when the option "Inherit From Parent Folder" has been changed.
		/// </summary>
		[Category("BC Meridian Security")]
		[Description("Occurs when the option \"Inherit From Parent Folder\" has been changed.")]
		public event EventHandler<InheritFromParentEventArgs> AfterSetInheritFromParent;

		/// <summary>
		/// Occurs when the Assign Roles dialog is being initiated.
		/// </summary>
		[Category("BC Meridian Security")]
		[Description("Occurs when the Assign Roles dialog is being initiated.")]
		public event EventHandler<CancelAssignRolesOpenEventArgs> OpenAssignRoles;

		/// <summary>
		/// Occurs when the Assign Roles dialog has been completed.
		/// </summary>
		[Category("BC Meridian Security")]
		[Description("Occurs when the Assign Roles dialog has been completed.")]
		public event EventHandler<CancelAssignRolesCloseEventArgs> CloseAssignRoles;

		/// <summary>
		/// Before a role is granted to a user or group on an object; handlers can only veto, since
		/// no value comes back.
		/// </summary>
		bool IBCExtension.OnSecurityUserRoleAdding(BCRepositoryObject currentObject, string userOrUsergroup, BCUserRole userRole)
		{
			EventHandler<CancelUserRoleEventArgs> beforeAddUserRole = BeforeAddUserRole;
			if (beforeAddUserRole != null)
			{
				CancelUserRoleEventArgs args = new CancelUserRoleEventArgs(currentObject, userOrUsergroup, userRole);
				beforeAddUserRole(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the role was added; notification only.
		/// </summary>
		void IBCExtension.OnSecurityUserRoleAdded(BCRepositoryObject currentObject, string userOrUsergroup, BCUserRole userRole)
		{
			EventHandler<UserRoleEventArgs> afterAddUserRole = AfterAddUserRole;
			if (afterAddUserRole != null)
			{
				afterAddUserRole(this, new UserRoleEventArgs(currentObject, userOrUsergroup, userRole));
			}
		}

		/// <summary>
		/// Before a role is removed; the same veto-only args type as for adding.
		/// </summary>
		bool IBCExtension.OnSecurityUserRoleRemoving(BCRepositoryObject currentObject, string userOrUsergroup, BCUserRole userRole)
		{
			EventHandler<CancelUserRoleEventArgs> beforeRemoveUserRole = BeforeRemoveUserRole;
			if (beforeRemoveUserRole != null)
			{
				CancelUserRoleEventArgs args = new CancelUserRoleEventArgs(currentObject, userOrUsergroup, userRole);
				beforeRemoveUserRole(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After removal; raised only when subscribed.
		/// </summary>
		void IBCExtension.OnSecurityUserRoleRemoved(BCRepositoryObject currentObject, string userOrUsergroup, BCUserRole userRole)
		{
			EventHandler<UserRoleEventArgs> afterRemoveUserRole = AfterRemoveUserRole;
			if (afterRemoveUserRole != null)
			{
				afterRemoveUserRole(this, new UserRoleEventArgs(currentObject, userOrUsergroup, userRole));
			}
		}

		/// <summary>
		/// Before the inherit-from-parent option is set; enabled is the value being applied, passed
		/// as is.
		/// </summary>
		bool IBCExtension.OnSecurityInheritFromParentChanging(BCRepositoryObject currentObject, bool enabled)
		{
			EventHandler<CancelInheritFromParentEventArgs> beforeSetInheritFromParent = BeforeSetInheritFromParent;
			if (beforeSetInheritFromParent != null)
			{
				CancelInheritFromParentEventArgs args = new CancelInheritFromParentEventArgs(currentObject, enabled);
				beforeSetInheritFromParent(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the option changed; carries the applied value.
		/// </summary>
		void IBCExtension.OnSecurityInheritFromParentChanged(BCRepositoryObject currentObject, bool enabled)
		{
			EventHandler<InheritFromParentEventArgs> afterSetInheritFromParent = AfterSetInheritFromParent;
			if (afterSetInheritFromParent != null)
			{
				afterSetInheritFromParent(this, new InheritFromParentEventArgs(currentObject, enabled));
			}
		}

		/// <summary>
		/// Before the Assign Roles dialog opens; veto only.
		/// </summary>
		bool IBCExtension.OnSecurityAssignRolesLoad(BCRepositoryObject currentObject)
		{
			EventHandler<CancelAssignRolesOpenEventArgs> openAssignRoles = OpenAssignRoles;
			if (openAssignRoles != null)
			{
				CancelAssignRolesOpenEventArgs args = new CancelAssignRolesOpenEventArgs(currentObject);
				openAssignRoles(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// When the Assign Roles dialog closes. The args receive the negated confirm flag, so
		/// confirm = true passes false and confirm = false passes true, and the method returns the
		/// inverse of the args' final Cancel.
		/// </summary>
		bool IBCExtension.OnSecurityAssignRolesClose(BCRepositoryObject currentObject, bool confirm)
		{
			EventHandler<CancelAssignRolesCloseEventArgs> closeAssignRoles = CloseAssignRoles;
			if (closeAssignRoles != null)
			{
				// The inversion happens here and nowhere else in the method.
				CancelAssignRolesCloseEventArgs args = new CancelAssignRolesCloseEventArgs(currentObject, !confirm);
				closeAssignRoles(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		#endregion // Security

		#region Briefcase

		/// <summary>
		/// Occurs when a briefcase is being created.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a briefcase is being created.")]
		public event EventHandler<CancelBriefcaseEventArgs> BeforeCreateBriefcase;

		/// <summary>
		/// Occurs when a briefcase is being opened.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a briefcase is being opened.")]
		public event EventHandler<CancelBriefcaseEventArgs> BeforeOpenBriefcase;

		/// <summary>
		/// Occurs when a briefcase has been opened.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a briefcase has been opened.")]
		public event EventHandler<BriefcaseEventArgs> AfterOpenBriefcase;

		/// <summary>
		/// Occurs when a briefcase is being closed.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a briefcase is being closed.")]
		public event EventHandler<BriefcaseEventArgs> BeforeCloseBriefcase;

		/// <summary>
		/// Occurs when a document is being added to a briefcase.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a document is being added to a briefcase.")]
		public event EventHandler<CancelIncludeToBriefcaseEventArgs> BeforeIncludeToBriefcase;

		/// <summary>
		/// Occurs when a document has been added to a briefcase.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a document has been added to a briefcase.")]
		public event EventHandler<IncludeToBriefcaseEventArgs> AfterIncludeToBriefcase;

		/// <summary>
		/// Occurs when a property value is being saved in a briefcase.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a property value is being saved in a briefcase.")]
		public event EventHandler<CancelBriefcasePropertyEventArgs> BeforeWritePropertyToBriefcase;

		/// <summary>
		/// Occurs when a property value has been read from a briefcase (before the property is saved in the vault).
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a property value has been read from a briefcase (before the property is saved in the vault).")]
		public event EventHandler<CancelBriefcasePropertyEventArgs> AfterReadPropertyFromBriefcase;

		/// <summary>
		/// Occurs when a document is being imported from a briefcase.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a document is being imported from a briefcase.")]
		public event EventHandler<CancelImportFromBriefcaseEventArgs> BeforeImportFromBriefcase;

		/// <summary>
		/// Occurs when a document has been imported from a briefcase.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a document has been imported from a briefcase.")]
		public event EventHandler<ImportFromBriefcaseEventArgs> AfterImportFromBriefcase;

		/// <summary>
		/// Occurs when a briefcase is being sent by email.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a briefcase is being sent by email.")]
		public event EventHandler<CancelBriefcaseEventArgs> BeforeSendBriefcase;

		/// <summary>
		/// Occurs when a briefcase has been sent by email.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a briefcase has been sent by email.")]
		public event EventHandler<BriefcaseEventArgs> AfterSendBriefcase;

		/// <summary>
		/// Occurs when a transmittal sheet has being created in a briefcase with the Transmittal Management Module.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a transmittal sheet has being created in a briefcase with the Transmittal Management Module.")]
		public event EventHandler<BriefcaseEventArgs> AfterCreateBriefcaseTransmittalSheet;

		/// <summary>
		/// Occurs when a document has been unlocked from a briefcase.
		/// </summary>
		[Category("BC Meridian Briefcase")]
		[Description("Occurs when a document has been unlocked from a briefcase.")]
		public event EventHandler<BriefcaseEventArgs> AfterUnlockedFromBriefcase;

		/// <summary>
		/// Before a briefcase is created for an object; veto only.
		/// </summary>
		bool IBCExtension.OnBriefcaseCreating(BCRepositoryObject currentObject, BCSBriefcase briefcase)
		{
			EventHandler<CancelBriefcaseEventArgs> beforeCreateBriefcase = BeforeCreateBriefcase;
			if (beforeCreateBriefcase != null)
			{
				CancelBriefcaseEventArgs args = new CancelBriefcaseEventArgs(currentObject, briefcase);
				beforeCreateBriefcase(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Unlike most before-callbacks, closing returns void: handlers are told the briefcase is
		/// closing but cannot stop it.
		/// </summary>
		void IBCExtension.OnBriefcaseClosing(BCRepositoryObject currentObject, BCSBriefcase briefcase)
		{
			EventHandler<BriefcaseEventArgs> beforeCloseBriefcase = BeforeCloseBriefcase;
			if (beforeCloseBriefcase != null)
			{
				beforeCloseBriefcase(this, new BriefcaseEventArgs(currentObject, briefcase));
			}
		}

		/// <summary>
		/// Before a briefcase is opened; veto only.
		/// </summary>
		bool IBCExtension.OnBriefcaseOpening(BCRepositoryObject currentObject, BCSBriefcase briefcase)
		{
			EventHandler<CancelBriefcaseEventArgs> beforeOpenBriefcase = BeforeOpenBriefcase;
			if (beforeOpenBriefcase != null)
			{
				CancelBriefcaseEventArgs args = new CancelBriefcaseEventArgs(currentObject, briefcase);
				beforeOpenBriefcase(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the briefcase opened.
		/// </summary>
		void IBCExtension.OnBriefcaseOpened(BCRepositoryObject currentObject, BCSBriefcase briefcase)
		{
			EventHandler<BriefcaseEventArgs> afterOpenBriefcase = AfterOpenBriefcase;
			if (afterOpenBriefcase != null)
			{
				afterOpenBriefcase(this, new BriefcaseEventArgs(currentObject, briefcase));
			}
		}

		/// <summary>
		/// Before an object is added to a briefcase. Handlers may change the check-out flag and
		/// whether the document content is skipped; the first comes back through the ref, and the
		/// second is written straight onto the underlying briefcase object.
		/// </summary>
		bool IBCExtension.OnBriefcaseAddingTo(BCRepositoryObject currentObject, BCSBriefcase briefcase, ref bool checkout)
		{
			EventHandler<CancelIncludeToBriefcaseEventArgs> beforeIncludeToBriefcase = BeforeIncludeToBriefcase;
			if (beforeIncludeToBriefcase != null)
			{
				// The cast runs only when someone subscribed, and it needs the briefcase's
				// underlying object to implement IASBriefCase, otherwise it throws
				// InvalidCastException.
				AMSO.IASBriefCase briefcaseInterface = (AMSO.IASBriefCase)briefcase.UnderlyingObject;
				// Seeded with the briefcase's current skip-content setting, so args left untouched
				// leave the setting as it was.
				CancelIncludeToBriefcaseEventArgs args = new CancelIncludeToBriefcaseEventArgs(currentObject, briefcase, checkout, briefcaseInterface.SkipCurrentDocContent);
				beforeIncludeToBriefcase(this, args);
				checkout = args.CheckOut;
				// Written to the COM briefcase before the result is returned, even when the add is
				// cancelled.
				briefcaseInterface.SkipCurrentDocContent = args.SkipContent;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the add, reporting whether the object was checked out.
		/// </summary>
		void IBCExtension.OnBriefcaseAddedTo(BCRepositoryObject currentObject, BCSBriefcase briefcase, bool checkout)
		{
			EventHandler<IncludeToBriefcaseEventArgs> afterIncludeToBriefcase = AfterIncludeToBriefcase;
			if (afterIncludeToBriefcase != null)
			{
				afterIncludeToBriefcase(this, new IncludeToBriefcaseEventArgs(currentObject, briefcase, checkout));
			}
		}

		/// <summary>
		/// Before a property value is written to a briefcase; a handler may replace the value, and
		/// the replacement returns through the ref.
		/// </summary>
		bool IBCExtension.OnBriefcasePropertyWriting(BCRepositoryObject currentObject, BCSBriefcase briefcase, string propertyName, ref object propertyValue)
		{
			EventHandler<CancelBriefcasePropertyEventArgs> beforeWritePropertyToBriefcase = BeforeWritePropertyToBriefcase;
			if (beforeWritePropertyToBriefcase != null)
			{
				CancelBriefcasePropertyEventArgs args = new CancelBriefcasePropertyEventArgs(currentObject, briefcase, propertyName, propertyValue);
				beforeWritePropertyToBriefcase(this, args);
				propertyValue = args.PropertyValue;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Although this is the after-read hook, it uses the cancellable args: a handler can
		/// rewrite the value read from the briefcase and also return false through Cancel.
		/// </summary>
		bool IBCExtension.OnBriefcasePropertyRead(BCRepositoryObject currentObject, BCSBriefcase briefcase, string propertyName, ref object propertyValue)
		{
			EventHandler<CancelBriefcasePropertyEventArgs> afterReadPropertyFromBriefcase = AfterReadPropertyFromBriefcase;
			if (afterReadPropertyFromBriefcase != null)
			{
				CancelBriefcasePropertyEventArgs args = new CancelBriefcasePropertyEventArgs(currentObject, briefcase, propertyName, propertyValue);
				afterReadPropertyFromBriefcase(this, args);
				// The rewritten value is handed back before any later step that uses it.
				propertyValue = args.PropertyValue;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Before an import, handlers may change the import mode; the final mode returns through
		/// the ref.
		/// </summary>
		bool IBCExtension.OnBriefcaseImportingFrom(BCRepositoryObject currentObject, BCSBriefcase briefcase, ref SBriefcaseImportMode mode)
		{
			EventHandler<CancelImportFromBriefcaseEventArgs> beforeImportFromBriefcase = BeforeImportFromBriefcase;
			if (beforeImportFromBriefcase != null)
			{
				CancelImportFromBriefcaseEventArgs args = new CancelImportFromBriefcaseEventArgs(currentObject, briefcase, mode);
				beforeImportFromBriefcase(this, args);
				mode = args.Mode;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After import, with the mode that was used.
		/// </summary>
		void IBCExtension.OnBriefcaseImportedFrom(BCRepositoryObject currentObject, BCSBriefcase briefcase, SBriefcaseImportMode mode)
		{
			EventHandler<ImportFromBriefcaseEventArgs> afterImportFromBriefcase = AfterImportFromBriefcase;
			if (afterImportFromBriefcase != null)
			{
				afterImportFromBriefcase(this, new ImportFromBriefcaseEventArgs(currentObject, briefcase, mode));
			}
		}

		/// <summary>
		/// Notification after a transmittal sheet was created in the briefcase.
		/// </summary>
		void IBCExtension.OnBriefcaseTransmittalSheetCreated(BCRepositoryObject currentObject, BCSBriefcase briefcase)
		{
			EventHandler<BriefcaseEventArgs> afterCreateBriefcaseTransmittalSheet = AfterCreateBriefcaseTransmittalSheet;
			if (afterCreateBriefcaseTransmittalSheet != null)
			{
				afterCreateBriefcaseTransmittalSheet(this, new BriefcaseEventArgs(currentObject, briefcase));
			}
		}

		/// <summary>
		/// Notification after a document was unlocked from a briefcase.
		/// </summary>
		void IBCExtension.OnBriefcaseUnlocked(BCRepositoryObject currentObject, BCSBriefcase briefcase)
		{
			EventHandler<BriefcaseEventArgs> afterUnlockedFromBriefcase = AfterUnlockedFromBriefcase;
			if (afterUnlockedFromBriefcase != null)
			{
				afterUnlockedFromBriefcase(this, new BriefcaseEventArgs(currentObject, briefcase));
			}
		}

		/// <summary>
		/// Before a briefcase is sent by email; veto only.
		/// </summary>
		bool IBCExtension.OnBriefcaseSending(BCRepositoryObject currentObject, BCSBriefcase briefcase)
		{
			EventHandler<CancelBriefcaseEventArgs> beforeSendBriefcase = BeforeSendBriefcase;
			if (beforeSendBriefcase != null)
			{
				CancelBriefcaseEventArgs args = new CancelBriefcaseEventArgs(currentObject, briefcase);
				beforeSendBriefcase(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After sending; notification only.
		/// </summary>
		void IBCExtension.OnBriefcaseSent(BCRepositoryObject currentObject, BCSBriefcase briefcase)
		{
			EventHandler<BriefcaseEventArgs> afterSendBriefcase = AfterSendBriefcase;
			if (afterSendBriefcase != null)
			{
				afterSendBriefcase(this, new BriefcaseEventArgs(currentObject, briefcase));
			}
		}

		#endregion // Briefcase

		#region Commands

		/// <summary>
		/// Gets a collection of menu items to display.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor(typeof(BCExtensionCommandItemCollectionEditor), typeof(UITypeEditor))]
		[Category("BC Meridian General")]
		[Description("Collection of menu items to display.")]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "This is an array compatible with Windows Forms designer.")]
		[ReadOnly(true)]
		public List<BCExtensionCommandItem> Commands
		{
			// Returns the live list, not a copy, so the designer edits it in place; the explicit
			// IBCExtension.Commands property gives the host a copy instead.
			get { return _commands; }
		}

		#region Defaults

		/// <summary>
		/// Gets the pages to add to the global station's properties.
		/// </summary>
		[Browsable(false)]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Compatible with Winforms designer.")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Compatible with Winforms designer.")]
		public virtual List<BCExtensionPageControl> Pages
		{
			// Default is a new empty list on each call. Subclasses override it to supply pages,
			// and the interface property maps a null result to null and a list to an array.
			get { return new List<BCExtensionPageControl>(); }
		}

		#endregion // Defaults

		/// <summary>
		/// Gets or sets the display name of the extension.
		/// </summary>
		[Category("BC Meridian General")]
		[Description("Indicates the display name of the extension.")]
		public string DisplayName { get; set; }

		/// <summary>
		/// Occurs when a command is invoked.
		/// </summary>
		[Category("BC Meridian General")]
		[Description("Occurs when a command is invoked.")]
		public event EventHandler<CommandItemEventArgs> CommandExecute;

		/// <summary>
		/// Occurs when a command is loaded.
		/// </summary>
		[Category("BC Meridian General")]
		[Description("Occurs when a command is loaded.")]
		public event EventHandler<CommandItemEventArgs> CommandLoad;

		/// <summary>
		/// Occurs when the extension is initializing data.
		/// </summary>
		[Category("BC Meridian General")]
		[Description("Occurs when the extension is initializing data.")]
		public event EventHandler<InitializeEventArgs> DataInitialize;

		/// <summary>
		/// Occurs when the extension is releasing data.
		/// </summary>
		[Category("BC Meridian General")]
		[Description("Occurs when the extension is releasing data.")]
		public event EventHandler DataRelease;

		/// <summary>
		/// Occurs when the extension is being registered.
		/// </summary>
		[Category("BC Meridian General")]
		[Description("Occurs when the extension is being registered.")]
		public event EventHandler<ExtensionRegisterEventArgs> ExtensionRegister;

		/// <summary>
		/// Occurs when the extension is being unregistered. This is supported only for server extensions (behaviors).
		/// </summary>
		[Category("BC Meridian General")]
		[Description("Occurs when the extension is being unregistered. This is supported only for server extensions (behaviors).")]
		public event EventHandler<ExtensionRegisterEventArgs> ExtensionUnregister;

		/// <summary>
		/// Occurs when the extension status is being requested. This is supported only for server extensions (behaviors).
		/// </summary>
		[Category("BC Meridian General")]
		[Description("Occurs when the extension status is being requested. This is supported only for server extensions (behaviors).")]
		public event EventHandler<ExtensionRegisterStatusEventArgs> RegistrationStatusCheck;

		/// <summary>
		/// Deprecated; use DataInitialize.
		/// </summary>
		[Category("BC Meridian Obsolete")]
		[Description("This event is deprecated. Use \"DataInitialize\" event.")]
		[Obsolete("This event is deprecated. Use \"DataInitialize\" event.", true)]
		public event EventHandler InitWithData;

		/// <summary>
		/// Deprecated; use DataRelease.
		/// </summary>
		[Category("BC Meridian Obsolete")]
		[Description("This event is deprecated. Use \"DataRelease\" event.")]
		[Obsolete("This event is deprecated. Use \"DataRelease\" event.", true)]
		public event EventHandler ReleaseData;

		/// <summary>
		/// Deprecated; use ExtensionRegister.
		/// </summary>
		[Category("BC Meridian Obsolete")]
		[Description("This event is deprecated. Use \"ExtensionRegister\" event.")]
		[Obsolete("This event is deprecated. Use \"ExtensionRegister\" event.", true)]
		public event EventHandler BeforeRegisterExtension;

		/// <summary>
		/// Deprecated; use ExtensionRegister.
		/// </summary>
		[Category("BC Meridian Obsolete")]
		[Description("This event is deprecated. Use \"ExtensionRegister\" event.")]
		[Obsolete("This event is deprecated. Use \"ExtensionRegister\" event.", true)]
		public event EventHandler AfterRegisterExtension;

		#region Reflection

		/// <summary>
		/// Entry point the host calls first. It stores the host so DataInitialize handlers can read
		/// ExtensionHost, attaches this object's relay methods to the command items, then raises
		/// DataInitialize. If any step throws, release clears the host and the relays before the
		/// exception continues.
		/// </summary>
		void IBCExtension.OnDataInitialize(IBCExtensionHost extensionHost)
		{
			try
			{
				// Must come before the handlers run, because ExtensionHost throws while this field
				// is null.
				_extensionHost = extensionHost;
				foreach (BCExtensionCommandItem command in _commands)
				{
					// Groups are expanded one level: a group with a non-null Commands list has its
					// children wired but not itself, and a group whose list is null is wired like
					// a plain command.
					BCExtensionCommandGroup group = command as BCExtensionCommandGroup;
					if (group != null && group.Commands != null)
					{
						foreach (BCExtensionCommandItem subCommand in group.Commands)
						{
							subscribeForCommandEvents(subCommand);
						}
					}
					else
					{
						subscribeForCommandEvents(command);
					}
				}
				// Raised last, once the host and the command relays are in place.
				EventHandler<InitializeEventArgs> dataInitialize = DataInitialize;
				if (dataInitialize != null)
				{
					dataInitialize(this, new InitializeEventArgs(extensionHost));
				}
			}
			catch
			{
				// Returns to the uninitialized state, so a failed start leaves no stored host and
				// no relays attached.
				release();
				// Rethrows the original exception with its stack trace.
				throw;
			}
		}

		/// <summary>
		/// Raises DataRelease while the host is still set, so handlers can still use ExtensionHost,
		/// then clears everything in finally even if a handler throws.
		/// </summary>
		void IBCExtension.OnDataRelease()
		{
			try
			{
				EventHandler dataRelease = DataRelease;
				if (dataRelease != null)
				{
					dataRelease(this, EventArgs.Empty);
				}
			}
			finally
			{
				// Runs on both normal and exceptional exit from the handlers.
				release();
			}
		}

		/// <summary>
		/// Clears the host and detaches the relays, walking the same one-level expansion as
		/// OnDataInitialize so each item that could have been wired gets the matching removal. Both
		/// the failure path of initialization and OnDataRelease call it.
		/// </summary>
		private void release()
		{
			// Cleared first, so ExtensionHost throws from this point on.
			_extensionHost = null;
			foreach (BCExtensionCommandItem command in _commands)
			{
				BCExtensionCommandGroup group = command as BCExtensionCommandGroup;
				if (group != null && group.Commands != null)
				{
					foreach (BCExtensionCommandItem subCommand in group.Commands)
					{
						unsubscribeFromCommandEvents(subCommand);
					}
				}
				else
				{
					unsubscribeFromCommandEvents(command);
				}
			}
		}

		/// <summary>
		/// Raised when the extension is being registered in an environment; the callback has no
		/// result, so handlers cannot reject registration through it.
		/// </summary>
		void IBCExtension.OnExtensionRegister(BCEnvironment environment, BCComRef extensionRef)
		{
			EventHandler<ExtensionRegisterEventArgs> extensionRegister = ExtensionRegister;
			if (extensionRegister != null)
			{
				extensionRegister(this, new ExtensionRegisterEventArgs(environment, extensionRef));
			}
		}

		/// <summary>
		/// Reachable only through IBCExtensionBehavior, so a host that uses IBCExtension alone
		/// never calls it.
		/// </summary>
		void IBCExtensionBehavior.OnExtensionUnregister(BCEnvironment environment, BCComRef extensionRef)
		{
			EventHandler<ExtensionRegisterEventArgs> extensionUnregister = ExtensionUnregister;
			if (extensionUnregister != null)
			{
				extensionUnregister(this, new ExtensionRegisterEventArgs(environment, extensionRef));
			}
		}

		/// <summary>
		/// Returns whatever status the handlers leave in the args; with no subscriber the extension
		/// reports Registered.
		/// </summary>
		RegistrationStatus IBCExtensionBehavior.OnGetExtensionRegistrationStatus(BCEnvironment environment, BCComRef extensionRef)
		{
			EventHandler<ExtensionRegisterStatusEventArgs> registrationStatusCheck = RegistrationStatusCheck;
			if (registrationStatusCheck != null)
			{
				ExtensionRegisterStatusEventArgs args = new ExtensionRegisterStatusEventArgs(environment, extensionRef);
				registrationStatusCheck(this, args);
				// The last handler to set Status decides the answer.
				return args.Status;
			}
			else
			{
				return RegistrationStatus.Registered;
			}
		}

		/// <summary>
		/// Gives the host an array copy of the virtual Pages list; a subclass that returns null
		/// yields null.
		/// </summary>
		IList<IBCPage> IBCExtension.Pages
		{
			get
			{
				List<BCExtensionPageControl> pages = Pages;
				return pages == null ? null : pages.ToArray();
			}
		}

		/// <summary>
		/// Copies the command list into an array, so the host cannot add to or remove from
		/// _commands through this result.
		/// </summary>
		IList<IBCCommand> IBCExtension.Commands
		{
			get { return _commands.ToArray(); }
		}

		#endregion // Reflection

		#region Command Handlers

		/// <summary>
		/// Called when CommandExecute is fired.
		/// </summary>
		protected void OnCommandExecute(object sender, CommandEventArgs e)
		{
			// Relays a command item's Execute to CommandExecute, raised again with this extension
			// as sender and the item placed in the args. The sender must be a
			// BCExtensionCommandItem, or the cast throws.
			EventHandler<CommandItemEventArgs> execute = CommandExecute;
			if (execute != null)
			{
				execute(this, new CommandItemEventArgs(e.CurrentObject, e.Host, (BCExtensionCommandItem)sender));
			}
		}

		/// <summary>
		/// Called when CommandLoad is fired.
		/// </summary>
		protected void OnCommandLoad(object sender, CommandEventArgs e)
		{
			// The same relay for Load into CommandLoad, with the same cast rule on sender.
			EventHandler<CommandItemEventArgs> load = CommandLoad;
			if (load != null)
			{
				load(this, new CommandItemEventArgs(e.CurrentObject, e.Host, (BCExtensionCommandItem)sender));
			}
		}

		/// <summary>
		/// Attaches only the relays whose public event has a subscriber at this moment, so handlers
		/// added to CommandExecute, CommandLoad, BeforeCommandWizard or AfterCommandWizard after
		/// OnDataInitialize are not wired until the next initialization.
		/// </summary>
		private void subscribeForCommandEvents(BCExtensionCommandItem command)
		{
			// Null entries in the list or in a group are skipped.
			if (command == null)
			{
				return;
			}

			if (CommandExecute != null)
			{
				command.Execute += OnCommandExecute;
			}
			if (CommandLoad != null)
			{
				command.Load += OnCommandLoad;
			}

			// Wizard relays go only to full commands, not groups, and only when WizardEnabled is
			// true.
			BCExtensionCommand cmd = command as BCExtensionCommand;
			if (cmd != null && cmd.WizardEnabled)
			{
				if (BeforeCommandWizard != null)
				{
					cmd.BeforeWizard += OnBeforeCommandWizard;
				}
				if (AfterCommandWizard != null)
				{
					cmd.AfterWizard += OnAfterCommandWizard;
				}
			}
		}

		/// <summary>
		/// Removes each relay without checking subscribers or WizardEnabled, so it matches any
		/// combination that subscribeForCommandEvents may have attached.
		/// </summary>
		private void unsubscribeFromCommandEvents(BCExtensionCommandItem command)
		{
			if (command == null)
			{
				// Null entries were never wired, so there is nothing to remove.
				return;
			}
			command.Execute -= OnCommandExecute;
			command.Load -= OnCommandLoad;

			BCExtensionCommand cmd = command as BCExtensionCommand;
			if (cmd != null)
			{
				// Applied to each BCExtensionCommand whatever its current WizardEnabled value.
				cmd.BeforeWizard -= OnBeforeCommandWizard;
				cmd.AfterWizard -= OnAfterCommandWizard;
			}
		}

		#endregion // Command Handlers

		#endregion // Commands

		#region Document

		/// <summary>
		/// Occurs when a document is being copied.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document is being copied.")]
		public event EventHandler<CancelCopyEventArgs> BeforeCopy;

		/// <summary>
		/// Occurs when a document has been copied.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document has been copied.")]
		public event EventHandler<CopyEventArgs> AfterCopy;

		/// <summary>
		/// Occurs when a document is being copied with references.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document is being copied with references.")]
		public event EventHandler<CancelCopyWithReferencesEventArgs> BeforeCopyWithReferences;

		/// <summary>
		/// Occurs when a document has been copied with references.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document has been copied with references.")]
		public event EventHandler<CopyWithReferencesEventArgs> AfterCopyWithReferences;

		/// <summary>
		/// Occurs when a document is being derived.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document is being derived.")]
		public event EventHandler<CancelCopyEventArgs> BeforeDerive;

		/// <summary>
		/// Occurs when a document has been derived.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document has been derived.")]
		public event EventHandler<CopyEventArgs> AfterDerive;

		/// <summary>
		/// Occurs when a document is being replaced.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document is being replaced.")]
		public event EventHandler<CancelCopyEventArgs> BeforeReplace;

		/// <summary>
		/// Occurs when a document has been replaced.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document has been replaced.")]
		public event EventHandler<CopyEventArgs> AfterReplace;

		/// <summary>
		/// Occurs when document content is being replaced.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when document content is being replaced.")]
		public event EventHandler<CancelContentReplaceEventArgs> BeforeReplaceContent;

		/// <summary>
		/// Occurs when document content has been replaced.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when document content has been replaced.")]
		public event EventHandler<ContentReplaceEventArgs> AfterReplaceContent;

		/// <summary>
		/// Occurs when document is being moved.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when document is being moved.")]
		public event EventHandler<CancelCopyEventArgs> BeforeMove;

		/// <summary>
		/// Occurs when document has been moved.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when document has been moved.")]
		public event EventHandler<CopyEventArgs> AfterMove;

		/// <summary>
		/// Occurs when a project copy is being released as a master document revision.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a project copy is being released as a master document revision.")]
		public event EventHandler<CancelReleaseToMasterEventArgs> BeforeReleaseToMaster;

		/// <summary>
		/// Occurs when a project copy has been released as a master document revision.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a project copy has been released as a master document revision.")]
		public event EventHandler<ReleaseToMasterEventArgs> AfterReleaseToMaster;

		/// <summary>
		/// Occurs when a new revision of a master document is being updated from a project copy.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a new revision of a master document is being updated from a project copy.")]
		public event EventHandler<CancelProjectCopyEventArgs> BeforeMasterUpdate;

		/// <summary>
		/// Occurs when a new revision of a master document has been updated from a project copy.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a new revision of a master document has been updated from a project copy.")]
		public event EventHandler<ProjectCopyEventArgs> AfterMasterUpdate;

		/// <summary>
		/// Occurs when a project copy is being discarded from a project workflow.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a project copy is being discarded from a project workflow.")]
		public event EventHandler<CancelDocumentEventArgs> BeforeDiscardFromProject;

		/// <summary>
		/// Occurs when a project copy has been discarded from a project workflow.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a project copy has been discarded from a project workflow.")]
		public event EventHandler<DocumentEventArgs> AfterDiscardFromProject;

		/// <summary>
		/// Occurs when a document is being printed with the Draft Print command.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document is being printed with the Draft Print command.")]
		public event EventHandler<CancelDocumentEventArgs> BeforeDraftPrint;

		/// <summary>
		/// Occurs when a document has been printed with the Draft Print command.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when a document has been printed with the Draft Print command.")]
		public event EventHandler<DocumentEventArgs> AfterDraftPrint;

		/// <summary>
		/// Occurs when redlines are being edited.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when redlines are being edited.")]
		public event EventHandler<CancelDocumentEventArgs> BeforeEditRedline;

		/// <summary>
		/// Occurs when redlines have been edited.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when redlines have been edited.")]
		public event EventHandler<DocumentEventArgs> AfterEditRedline;

		/// <summary>
		/// Occurs when the file name for an existing document is being recalculated.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when the file name for an existing document is being recalculated.")]
		public event EventHandler<CancelDocumentEventArgs> BeforeCalculateFileName;

		/// <summary>
		/// Occurs when the file name for an existing document has been recalculated.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when the file name for an existing document has been recalculated.")]
		public event EventHandler<DocumentEventArgs> AfterCalculateFileName;

		/// <summary>
		/// Occurs when the document type of a document is being changed.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when the document type of a document is being changed.")]
		public event EventHandler<CancelDocumentTypeChangeEventArgs> BeforeChangeDocumentType;

		/// <summary>
		/// Occurs when the document type of a document has been changed.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when the document type of a document has been changed.")]
		public event EventHandler<DocumentTypeChangeEventArgs> AfterChangeDocumentType;

		/// <summary>
		/// Occurs when an action is being performed on a hybrid part of a document.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when an action is being performed on a hybrid part of a document.")]
		public event EventHandler<CancelHybridDocumentEventArgs> BeforeHybridPart;

		/// <summary>
		/// Occurs when an action has been performed on a hybrid part of a document.
		/// </summary>
		[Category("BC Meridian Document")]
		[Description("Occurs when an action has been performed on a hybrid part of a document.")]
		public event EventHandler<HybridDocumentEventArgs> AfterHybridPart;

		/// <summary>
		/// Before a document is copied into destFolder; veto only, since the destination cannot be
		/// changed through this callback.
		/// </summary>
		bool IBCExtension.OnDocumentCopying(BCDocument document, BCFolder destFolder)
		{
			EventHandler<CancelCopyEventArgs> beforeCopy = BeforeCopy;
			if (beforeCopy != null)
			{
				CancelCopyEventArgs args = new CancelCopyEventArgs(document, destFolder);
				beforeCopy(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the copy.
		/// </summary>
		void IBCExtension.OnDocumentCopied(BCDocument document, BCFolder destFolder)
		{
			EventHandler<CopyEventArgs> afterCopy = AfterCopy;
			if (afterCopy != null)
			{
				afterCopy(this, new CopyEventArgs(document, destFolder));
			}
		}

		/// <summary>
		/// Before a project copy is released as a master revision; projectCopyChanged is passed to
		/// handlers unchanged.
		/// </summary>
		bool IBCExtension.OnDocumentReleasingToMaster(BCDocument document, BCDocument master, bool projectCopyChanged)
		{
			EventHandler<CancelReleaseToMasterEventArgs> beforeReleaseToMaster = BeforeReleaseToMaster;
			if (beforeReleaseToMaster != null)
			{
				CancelReleaseToMasterEventArgs args = new CancelReleaseToMasterEventArgs(document, master, projectCopyChanged);
				beforeReleaseToMaster(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the release, with the same flag.
		/// </summary>
		void IBCExtension.OnDocumentReleasedToMaster(BCDocument document, BCDocument master, bool projectCopyChanged)
		{
			EventHandler<ReleaseToMasterEventArgs> afterReleaseToMaster = AfterReleaseToMaster;
			if (afterReleaseToMaster != null)
			{
				afterReleaseToMaster(this, new ReleaseToMasterEventArgs(document, master, projectCopyChanged));
			}
		}

		/// <summary>
		/// Before the master is updated from a project copy; veto only.
		/// </summary>
		bool IBCExtension.OnDocumentMasterUpdating(BCDocument document, BCDocument projectCopy)
		{
			EventHandler<CancelProjectCopyEventArgs> beforeMasterUpdate = BeforeMasterUpdate;
			if (beforeMasterUpdate != null)
			{
				CancelProjectCopyEventArgs args = new CancelProjectCopyEventArgs(document, projectCopy);
				beforeMasterUpdate(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the master update.
		/// </summary>
		void IBCExtension.OnDocumentMasterUpdated(BCDocument document, BCDocument projectCopy)
		{
			EventHandler<ProjectCopyEventArgs> afterMasterUpdate = AfterMasterUpdate;
			if (afterMasterUpdate != null)
			{
				afterMasterUpdate(this, new ProjectCopyEventArgs(document, projectCopy));
			}
		}

		/// <summary>
		/// Before a project copy is discarded from its project workflow.
		/// </summary>
		bool IBCExtension.OnDocumentDiscardingFromProject(BCDocument document)
		{
			EventHandler<CancelDocumentEventArgs> beforeDiscardFromProject = BeforeDiscardFromProject;
			if (beforeDiscardFromProject != null)
			{
				CancelDocumentEventArgs args = new CancelDocumentEventArgs(document);
				beforeDiscardFromProject(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the discard; notification only.
		/// </summary>
		void IBCExtension.OnDocumentDiscardedFromProject(BCDocument document)
		{
			EventHandler<DocumentEventArgs> afterDiscardFromProject = AfterDiscardFromProject;
			if (afterDiscardFromProject != null)
			{
				afterDiscardFromProject(this, new DocumentEventArgs(document));
			}
		}

		/// <summary>
		/// Before content is replaced from filePath; handlers see the path but cannot change it.
		/// </summary>
		bool IBCExtension.OnDocumentContentReplacing(BCDocument document, string filePath)
		{
			EventHandler<CancelContentReplaceEventArgs> beforeReplaceContent = BeforeReplaceContent;
			if (beforeReplaceContent != null)
			{
				CancelContentReplaceEventArgs args = new CancelContentReplaceEventArgs(document, filePath);
				beforeReplaceContent(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the content replacement.
		/// </summary>
		void IBCExtension.OnDocumentContentReplaced(BCDocument document, string filePath)
		{
			EventHandler<ContentReplaceEventArgs> afterReplaceContent = AfterReplaceContent;
			if (afterReplaceContent != null)
			{
				afterReplaceContent(this, new ContentReplaceEventArgs(document, filePath));
			}
		}

		/// <summary>
		/// Before a copy with references. A handler may redirect the copy by setting the args'
		/// Destination, which comes back through the ref destFolder.
		/// </summary>
		bool IBCExtension.OnDocumentCopyingWithReferences(BCDocument document, BCDocument oldParent, BCDocument newParent, ref BCFolder destFolder)
		{
			EventHandler<CancelCopyWithReferencesEventArgs> beforeCopyWithReferences = BeforeCopyWithReferences;
			if (beforeCopyWithReferences != null)
			{
				CancelCopyWithReferencesEventArgs args = new CancelCopyWithReferencesEventArgs(document, oldParent, newParent, destFolder);
				beforeCopyWithReferences(this, args);
				// Written back whether or not the copy is cancelled.
				destFolder = args.Destination;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The after-call also receives the source document, which the before-call does not.
		/// </summary>
		void IBCExtension.OnDocumentCopiedWithReferences(BCDocument document, BCDocument source, BCDocument oldParent, BCDocument newParent)
		{
			EventHandler<CopyWithReferencesEventArgs> afterCopyWithReferences = AfterCopyWithReferences;
			if (afterCopyWithReferences != null)
			{
				afterCopyWithReferences(this, new CopyWithReferencesEventArgs(document, source, oldParent, newParent));
			}
		}

		/// <summary>
		/// Before a document is derived into destFolder; veto only.
		/// </summary>
		bool IBCExtension.OnDocumentDeriving(BCDocument document, BCFolder destFolder)
		{
			EventHandler<CancelCopyEventArgs> beforeDerive = BeforeDerive;
			if (beforeDerive != null)
			{
				CancelCopyEventArgs args = new CancelCopyEventArgs(document, destFolder);
				beforeDerive(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After derivation.
		/// </summary>
		void IBCExtension.OnDocumentDerived(BCDocument document, BCFolder destFolder)
		{
			EventHandler<CopyEventArgs> afterDerive = AfterDerive;
			if (afterDerive != null)
			{
				afterDerive(this, new CopyEventArgs(document, destFolder));
			}
		}

		/// <summary>
		/// Before a replace; uses the same args type as copy.
		/// </summary>
		bool IBCExtension.OnDocumentReplacing(BCDocument document, BCFolder destFolder)
		{
			EventHandler<CancelCopyEventArgs> beforeReplace = BeforeReplace;
			if (beforeReplace != null)
			{
				CancelCopyEventArgs args = new CancelCopyEventArgs(document, destFolder);
				beforeReplace(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the replace.
		/// </summary>
		void IBCExtension.OnDocumentReplaced(BCDocument document, BCFolder destFolder)
		{
			EventHandler<CopyEventArgs> afterReplace = AfterReplace;
			if (afterReplace != null)
			{
				afterReplace(this, new CopyEventArgs(document, destFolder));
			}
		}

		/// <summary>
		/// Before a move to destFolder; veto only.
		/// </summary>
		bool IBCExtension.OnDocumentMoving(BCDocument document, BCFolder destFolder)
		{
			EventHandler<CancelCopyEventArgs> beforeMove = BeforeMove;
			if (beforeMove != null)
			{
				CancelCopyEventArgs args = new CancelCopyEventArgs(document, destFolder);
				beforeMove(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the move.
		/// </summary>
		void IBCExtension.OnDocumentMoved(BCDocument document, BCFolder destFolder)
		{
			EventHandler<CopyEventArgs> afterMove = AfterMove;
			if (afterMove != null)
			{
				afterMove(this, new CopyEventArgs(document, destFolder));
			}
		}

		/// <summary>
		/// Before a draft print; veto only.
		/// </summary>
		bool IBCExtension.OnDocumentDraftPrinting(BCDocument document)
		{
			EventHandler<CancelDocumentEventArgs> beforeDraftPrint = BeforeDraftPrint;
			if (beforeDraftPrint != null)
			{
				CancelDocumentEventArgs args = new CancelDocumentEventArgs(document);
				beforeDraftPrint(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the draft print.
		/// </summary>
		void IBCExtension.OnDocumentDraftPrinted(BCDocument document)
		{
			EventHandler<DocumentEventArgs> afterDraftPrint = AfterDraftPrint;
			if (afterDraftPrint != null)
			{
				afterDraftPrint(this, new DocumentEventArgs(document));
			}
		}

		/// <summary>
		/// Before redlines are edited.
		/// </summary>
		bool IBCExtension.OnDocumentRedlineEditing(BCDocument document)
		{
			EventHandler<CancelDocumentEventArgs> beforeEditRedline = BeforeEditRedline;
			if (beforeEditRedline != null)
			{
				CancelDocumentEventArgs args = new CancelDocumentEventArgs(document);
				beforeEditRedline(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After redline editing.
		/// </summary>
		void IBCExtension.OnDocumentRedlineEdited(BCDocument document)
		{
			EventHandler<DocumentEventArgs> afterEditRedline = AfterEditRedline;
			if (afterEditRedline != null)
			{
				afterEditRedline(this, new DocumentEventArgs(document));
			}
		}

		/// <summary>
		/// Before the file name is recalculated; handlers can stop the recalculation but supply no
		/// name.
		/// </summary>
		bool IBCExtension.OnDocumentFileNameCalculating(BCDocument document)
		{
			EventHandler<CancelDocumentEventArgs> beforeCalculateFileName = BeforeCalculateFileName;
			if (beforeCalculateFileName != null)
			{
				CancelDocumentEventArgs args = new CancelDocumentEventArgs(document);
				beforeCalculateFileName(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After recalculation.
		/// </summary>
		void IBCExtension.OnDocumentFileNameCalculated(BCDocument document)
		{
			EventHandler<DocumentEventArgs> afterCalculateFileName = AfterCalculateFileName;
			if (afterCalculateFileName != null)
			{
				afterCalculateFileName(this, new DocumentEventArgs(document));
			}
		}

		/// <summary>
		/// Before a document type change; handlers receive the new type, while the after-call
		/// receives the old type instead.
		/// </summary>
		bool IBCExtension.OnDocumentTypeChanging(BCDocument document, BCDocumentType newType)
		{
			EventHandler<CancelDocumentTypeChangeEventArgs> beforeChangeDocumentType = BeforeChangeDocumentType;
			if (beforeChangeDocumentType != null)
			{
				CancelDocumentTypeChangeEventArgs args = new CancelDocumentTypeChangeEventArgs(document, newType);
				beforeChangeDocumentType(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Notification carrying the previous type.
		/// </summary>
		void IBCExtension.OnDocumentTypeChanged(BCDocument document, BCDocumentType oldType)
		{
			EventHandler<DocumentTypeChangeEventArgs> afterChangeDocumentType = AfterChangeDocumentType;
			if (afterChangeDocumentType != null)
			{
				afterChangeDocumentType(this, new DocumentTypeChangeEventArgs(document, oldType));
			}
		}

		/// <summary>
		/// Reachable only through IBCHybridExtension; it carries no document, just the action kind
		/// and the part name.
		/// </summary>
		bool IBCHybridExtension.OnHybridPartChanging(HybridActionKind action, string partName)
		{
			EventHandler<CancelHybridDocumentEventArgs> beforeHybridPart = BeforeHybridPart;
			if (beforeHybridPart != null)
			{
				CancelHybridDocumentEventArgs args = new CancelHybridDocumentEventArgs(action, partName);
				beforeHybridPart(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the hybrid part action; notification only.
		/// </summary>
		void IBCHybridExtension.OnHybridPartChanged(HybridActionKind action, string partName)
		{
			EventHandler<HybridDocumentEventArgs> afterHybridPart = AfterHybridPart;
			if (afterHybridPart != null)
			{
				afterHybridPart(this, new HybridDocumentEventArgs(action, partName));
			}
		}

		#endregion // Document

		#region Folder

		/// <summary>
		/// Occurs when a folder is being copied.
		/// </summary>
		[Category("BC Meridian Folder")]
		[Description("Occurs when a folder is being copied.")]
		public event EventHandler<CancelFolderCopyEventArgs> BeforeCopyFolder;

		/// <summary>
		/// Occurs when a folder has been copied.
		/// </summary>
		[Category("BC Meridian Folder")]
		[Description("Occurs when a folder has been copied.")]
		public event EventHandler<FolderCopyEventArgs> AfterCopyFolder;

		/// <summary>
		/// Occurs when a folder is being moved.
		/// </summary>
		[Category("BC Meridian Folder")]
		[Description("Occurs when a folder is being moved.")]
		public event EventHandler<CancelFolderCopyEventArgs> BeforeMoveFolder;

		/// <summary>
		/// Occurs when a folder has been moved.
		/// </summary>
		[Category("BC Meridian Folder")]
		[Description("Occurs when a folder has been moved.")]
		public event EventHandler<FolderCopyEventArgs> AfterMoveFolder;

		/// <summary>
		/// Occurs when the name for an existing folder is being recalculated.
		/// </summary>
		[Category("BC Meridian Folder")]
		[Description("Occurs when the name for an existing folder is being recalculated.")]
		public event EventHandler<CancelFolderEventArgs> BeforeCalculateFolderName;

		/// <summary>
		/// Occurs when the name for an existing folder has been recalculated.
		/// </summary>
		[Category("BC Meridian Folder")]
		[Description("Occurs when the name for an existing folder has been recalculated.")]
		public event EventHandler<FolderEventArgs> AfterCalculateFolderName;

		/// <summary>
		/// Before a folder is copied into destFolder; veto only.
		/// </summary>
		bool IBCExtension.OnFolderCopying(BCFolder folder, BCFolder destFolder)
		{
			EventHandler<CancelFolderCopyEventArgs> beforeCopyFolder = BeforeCopyFolder;
			if (beforeCopyFolder != null)
			{
				CancelFolderCopyEventArgs args = new CancelFolderCopyEventArgs(folder, destFolder);
				beforeCopyFolder(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the folder copy.
		/// </summary>
		void IBCExtension.OnFolderCopied(BCFolder folder, BCFolder destFolder)
		{
			EventHandler<FolderCopyEventArgs> afterCopyFolder = AfterCopyFolder;
			if (afterCopyFolder != null)
			{
				afterCopyFolder(this, new FolderCopyEventArgs(folder, destFolder));
			}
		}

		/// <summary>
		/// Before a folder move; uses the same args type as copy.
		/// </summary>
		bool IBCExtension.OnFolderMoving(BCFolder folder, BCFolder destFolder)
		{
			EventHandler<CancelFolderCopyEventArgs> beforeMoveFolder = BeforeMoveFolder;
			if (beforeMoveFolder != null)
			{
				CancelFolderCopyEventArgs args = new CancelFolderCopyEventArgs(folder, destFolder);
				beforeMoveFolder(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the move.
		/// </summary>
		void IBCExtension.OnFolderMoved(BCFolder folder, BCFolder destFolder)
		{
			EventHandler<FolderCopyEventArgs> afterMoveFolder = AfterMoveFolder;
			if (afterMoveFolder != null)
			{
				afterMoveFolder(this, new FolderCopyEventArgs(folder, destFolder));
			}
		}

		/// <summary>
		/// Before a folder name is recalculated.
		/// </summary>
		bool IBCExtension.OnFolderNameCalculating(BCFolder folder)
		{
			EventHandler<CancelFolderEventArgs> beforeCalculateFolderName = BeforeCalculateFolderName;
			if (beforeCalculateFolderName != null)
			{
				CancelFolderEventArgs args = new CancelFolderEventArgs(folder);
				beforeCalculateFolderName(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After recalculation.
		/// </summary>
		void IBCExtension.OnFolderNameCalculated(BCFolder folder)
		{
			EventHandler<FolderEventArgs> afterCalculateFolderName = AfterCalculateFolderName;
			if (afterCalculateFolderName != null)
			{
				afterCalculateFolderName(this, new FolderEventArgs(folder));
			}
		}

		#endregion // Folder

		#region Wizard

		/// <summary>
		/// Gets the pages to add to the wizard for a specific object.
		/// </summary>
		[Browsable(false)]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification = "Compatible with Winforms designer.")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Compatible with Winforms designer.")]
		public virtual List<BCExtensionPageControl> WizardPages
		{
			// Default is an empty list, new on each call; subclasses override it to supply wizard
			// pages.
			get { return new List<BCExtensionPageControl>(); }
		}

		/// <summary>
		/// Occurs when an object is being deleted.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when an object is being deleted.")]
		public event EventHandler<CancelCurrentObjectEventArgs> BeforeDelete;

		/// <summary>
		/// Occurs when an object has been deleted.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when an object has been deleted.")]
		public event EventHandler<CurrentObjectEventArgs> AfterDelete;

		/// <summary>
		/// Occurs when a new instance of an object is created and the display name needs to be calculated.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when a new instance of an object is created and the display name needs to be calculated.")]
		public event EventHandler<CancelDisplayNameCalculateEventArgs> CalculateDisplayName;

		/// <summary>
		/// Occurs when a new instance of an object is created and the location needs to be calculated.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when a new instance of an object is created and the location needs to be calculated.")]
		public event EventHandler<CancelLocationCalculateEventArgs> CalculateLocation;

		/// <summary>
		/// Occurs when a wizard is being initiated.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when a wizard is being initiated.")]
		public event EventHandler<CancelWizardLoadEventArgs> BeforeWizard;

		/// <summary>
		/// Occurs when a wizard has been completed.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when a wizard has been completed.")]
		public event EventHandler<CurrentObjectEventArgs> AfterWizard;

		/// <summary>
		/// Occurs when an object is being renamed.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when an object is being renamed.")]
		public event EventHandler<CancelRenameEventArgs> BeforeRename;

		/// <summary>
		/// Occurs when an object has been renamed.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when an object has been renamed.")]
		public event EventHandler<CurrentObjectEventArgs> AfterRename;

		/// <summary>
		/// Occurs when a shell command is being invoked for a document.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when a shell command is being invoked for a document.")]
		public event EventHandler<CancelInvokeEventArgs> BeforeInvoke;

		/// <summary>
		/// Occurs when a shell command has been invoked for a document.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when a shell command has been invoked for a document.")]
		public event EventHandler<CurrentObjectEventArgs> AfterInvoke;

		/// <summary>
		/// Occurs when a wizard is being initiated.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when a wizard is being initiated.")]
		public event EventHandler<CancelCommandItemEventArgs> BeforeCommandWizard;

		/// <summary>
		/// Occurs when a wizard has been completed.
		/// </summary>
		[Category("BC Meridian Wizard")]
		[Description("Occurs when a wizard has been completed.")]
		public event EventHandler<CommandItemEventArgs> AfterCommandWizard;

		/// <summary>
		/// Array copy of WizardPages; null stays null.
		/// </summary>
		IList<IBCPage> IBCExtension.WizardPages
		{
			get
			{
				List<BCExtensionPageControl> pages = WizardPages;
				return pages == null ? null : pages.ToArray();
			}
		}

		/// <summary>
		/// Before an object is deleted; veto only.
		/// </summary>
		bool IBCExtension.OnWizardDeleting(BCRepositoryObject currentObject)
		{
			EventHandler<CancelCurrentObjectEventArgs> beforeDelete = BeforeDelete;
			if (beforeDelete != null)
			{
				CancelCurrentObjectEventArgs deleteArgs = new CancelCurrentObjectEventArgs(currentObject);
				beforeDelete(this, deleteArgs);
				return !deleteArgs.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After deletion.
		/// </summary>
		void IBCExtension.OnWizardDeleted(BCRepositoryObject currentObject)
		{
			EventHandler<CurrentObjectEventArgs> afterDelete = AfterDelete;
			if (afterDelete != null)
			{
				afterDelete(this, new CurrentObjectEventArgs(currentObject));
			}
		}

		/// <summary>
		/// Lets handlers replace the computed display name of a new object; the final name returns
		/// through the ref even when the step is cancelled.
		/// </summary>
		bool IBCExtension.OnWizardCalculateDisplayName(BCRepositoryObject currentObject, ref string displayName)
		{
			EventHandler<CancelDisplayNameCalculateEventArgs> calculateDisplayName = CalculateDisplayName;
			if (calculateDisplayName != null)
			{
				CancelDisplayNameCalculateEventArgs replayArgs = new CancelDisplayNameCalculateEventArgs(currentObject, displayName);
				calculateDisplayName(this, replayArgs);
				displayName = replayArgs.DisplayName;
				return !replayArgs.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Same rule for the location: the handler's value comes back through the ref, and Cancel
		/// decides the result.
		/// </summary>
		bool IBCExtension.OnWizardCalculateLocation(BCRepositoryObject currentObject, ref string location)
		{
			EventHandler<CancelLocationCalculateEventArgs> calculateLocation = CalculateLocation;
			if (calculateLocation != null)
			{
				CancelLocationCalculateEventArgs replayArgs = new CancelLocationCalculateEventArgs(currentObject, location);
				calculateLocation(this, replayArgs);
				location = replayArgs.Location;
				return !replayArgs.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Before a wizard opens. The two ref flags say whether display name and location should be
		/// calculated; handlers can switch either one, and both are written back before the result
		/// is returned.
		/// </summary>
		bool IBCExtension.OnWizardLoad(BCRepositoryObject currentObject, BCFolder parent, ref bool calculateDisplayName, ref bool calculateLocation)
		{
			EventHandler<CancelWizardLoadEventArgs> beforeWizard = BeforeWizard;
			if (beforeWizard != null)
			{
				CancelWizardLoadEventArgs replayArgs = new CancelWizardLoadEventArgs(currentObject, parent, calculateDisplayName, calculateLocation);
				beforeWizard(this, replayArgs);
				calculateDisplayName = replayArgs.CalculateDisplayName;
				calculateLocation = replayArgs.CalculateLocation;
				return !replayArgs.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the wizard completes.
		/// </summary>
		void IBCExtension.OnWizardClose(BCRepositoryObject currentObject)
		{
			EventHandler<CurrentObjectEventArgs> afterWizard = AfterWizard;
			if (afterWizard != null)
			{
				afterWizard(this, new CurrentObjectEventArgs(currentObject));
			}
		}

		/// <summary>
		/// Before a rename; handlers see the proposed name but cannot change it.
		/// </summary>
		bool IBCExtension.OnWizardRenaming(BCRepositoryObject currentObject, string newDisplayName)
		{
			EventHandler<CancelRenameEventArgs> beforeRename = BeforeRename;
			if (beforeRename != null)
			{
				CancelRenameEventArgs renameArgs = new CancelRenameEventArgs(currentObject, newDisplayName);
				beforeRename(this, renameArgs);
				return !renameArgs.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the rename.
		/// </summary>
		void IBCExtension.OnWizardRenamed(BCRepositoryObject currentObject)
		{
			EventHandler<CurrentObjectEventArgs> afterRename = AfterRename;
			if (afterRename != null)
			{
				afterRename(this, new CurrentObjectEventArgs(currentObject));
			}
		}

		/// <summary>
		/// Before a shell verb is invoked on an object; the verb is read-only for handlers.
		/// </summary>
		bool IBCExtension.OnWizardInvoking(BCRepositoryObject currentObject, string verb)
		{
			EventHandler<CancelInvokeEventArgs> beforeInvoke = BeforeInvoke;
			if (beforeInvoke != null)
			{
				CancelInvokeEventArgs invokeArgs = new CancelInvokeEventArgs(currentObject, verb);
				beforeInvoke(this, invokeArgs);
				return !invokeArgs.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the invocation.
		/// </summary>
		void IBCExtension.OnWizardInvoked(BCRepositoryObject currentObject)
		{
			EventHandler<CurrentObjectEventArgs> afterInvoke = AfterInvoke;
			if (afterInvoke != null)
			{
				afterInvoke(this, new CurrentObjectEventArgs(currentObject));
			}
		}

		/// <summary>
		/// Called when BeforeWizard is fired.
		/// </summary>
		protected void OnBeforeCommandWizard(object sender, CancelCommandEventArgs e)
		{
			// Relays a command's BeforeWizard into BeforeCommandWizard. The args start with the
			// command's current Cancel and the final value is copied back to e, so a handler can
			// set it or clear it; with no subscriber e is left untouched.
			EventHandler<CancelCommandItemEventArgs> beforeCommandWizard = BeforeCommandWizard;
			if (beforeCommandWizard != null)
			{
				CancelCommandItemEventArgs commandArgs = new CancelCommandItemEventArgs(e.CurrentObject, e.Host, (BCExtensionCommandItem)sender, e.Cancel);
				beforeCommandWizard(this, commandArgs);
				e.Cancel = commandArgs.Cancel;
			}
		}

		/// <summary>
		/// Called when AfterWizard is fired.
		/// </summary>
		protected void OnAfterCommandWizard(object sender, CommandEventArgs e)
		{
			// Relays a command's AfterWizard into AfterCommandWizard; sender must be a
			// BCExtensionCommandItem.
			EventHandler<CommandItemEventArgs> afterCommandWizard = AfterCommandWizard;
			if (afterCommandWizard != null)
			{
				afterCommandWizard(this, new CommandItemEventArgs(e.CurrentObject, e.Host, (BCExtensionCommandItem)sender));
			}
		}

		#endregion // Wizard

		#region Version

		/// <summary>
		/// Occurs when a working copy (or Quick Change) for a document is being created.
		/// </summary>
		[Category("BC Meridian Version")]
		[Description("Occurs when a working copy (or Quick Change) for a document is being created.")]
		public event EventHandler<CancelDocumentEventArgs> BeforeCreateWorkingCopy;

		/// <summary>
		/// Occurs when a working copy (or Quick Change) for a document has been created.
		/// </summary>
		[Category("BC Meridian Version")]
		[Description("Occurs when a working copy (or Quick Change) for a document has been created.")]
		public event EventHandler<DocumentEventArgs> AfterCreateWorkingCopy;

		/// <summary>
		/// Occurs when a working copy for a document is being submitted (or Quick Change is being released).
		/// </summary>
		[Category("BC Meridian Version")]
		[Description("Occurs when a working copy for a document is being submitted (or Quick Change is being released).")]
		public event EventHandler<CancelReassignEventArgs> BeforeSubmitWorkingCopy;

		/// <summary>
		/// Occurs when a working copy for a document has been submitted (or Quick Change has been released).
		/// </summary>
		[Category("BC Meridian Version")]
		[Description("Occurs when a working copy for a document has been submitted (or Quick Change has been released).")]
		public event EventHandler<ReassignEventArgs> AfterSubmitWorkingCopy;

		/// <summary>
		/// Occurs when a working copy (or Quick Change) for a document is being revoked.
		/// </summary>
		[Category("BC Meridian Version")]
		[Description("Occurs when a working copy (or Quick Change) for a document is being revoked.")]
		public event EventHandler<CancelReassignEventArgs> BeforeRevokeWorkingCopy;

		/// <summary>
		/// Occurs when a working copy (or Quick Change) for a document has been revoked.
		/// </summary>
		[Category("BC Meridian Version")]
		[Description("Occurs when a working copy (or Quick Change) for a document has been revoked.")]
		public event EventHandler<ReassignEventArgs> AfterRevokeWorkingCopy;

		/// <summary>
		/// Called when an old revision of a document is being restored.
		/// </summary>
		[Category("BC Meridian Version")]
		[Description("Called when an old revision of a document is being restored.")]
		public event EventHandler<CancelVersionRestoreEventArgs> BeforeRestoreVersion;

		/// <summary>
		/// Occurs when an old revision of a document has been restored.
		/// </summary>
		[Category("BC Meridian Version")]
		[Description("Occurs when an old revision of a document has been restored.")]
		public event EventHandler<VersionRestoreEventArgs> AfterRestoreVersion;

		/// <summary>
		/// Before a working copy or quick change is created; veto only.
		/// </summary>
		bool IBCExtension.OnVersionWorkingCopyCreating(BCDocument document)
		{
			EventHandler<CancelDocumentEventArgs> beforeCreateWorkingCopy = BeforeCreateWorkingCopy;
			if (beforeCreateWorkingCopy != null)
			{
				CancelDocumentEventArgs args = new CancelDocumentEventArgs(document);
				beforeCreateWorkingCopy(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After creation.
		/// </summary>
		void IBCExtension.OnVersionWorkingCopyCreated(BCDocument document)
		{
			EventHandler<DocumentEventArgs> afterCreateWorkingCopy = AfterCreateWorkingCopy;
			if (afterCreateWorkingCopy != null)
			{
				afterCreateWorkingCopy(this, new DocumentEventArgs(document));
			}
		}

		/// <summary>
		/// Before a working copy is submitted; handlers may flip the reassign flag, which returns
		/// through the ref.
		/// </summary>
		bool IBCExtension.OnVersionWorkingCopySubmitting(BCDocument document, ref bool reassign)
		{
			EventHandler<CancelReassignEventArgs> beforeSubmitWorkingCopy = BeforeSubmitWorkingCopy;
			if (beforeSubmitWorkingCopy != null)
			{
				CancelReassignEventArgs args = new CancelReassignEventArgs(document, reassign);
				beforeSubmitWorkingCopy(this, args);
				reassign = args.Reassign;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After submission, with the reassign value that was used.
		/// </summary>
		void IBCExtension.OnVersionWorkingCopySubmitted(BCDocument document, bool reassign)
		{
			EventHandler<ReassignEventArgs> afterSubmitWorkingCopy = AfterSubmitWorkingCopy;
			if (afterSubmitWorkingCopy != null)
			{
				afterSubmitWorkingCopy(this, new ReassignEventArgs(document, reassign));
			}
		}

		/// <summary>
		/// Before a working copy is revoked; reassign is editable in the same way as for submit.
		/// </summary>
		bool IBCExtension.OnVersionWorkingCopyRevoking(BCDocument document, ref bool reassign)
		{
			EventHandler<CancelReassignEventArgs> beforeRevokeWorkingCopy = BeforeRevokeWorkingCopy;
			if (beforeRevokeWorkingCopy != null)
			{
				CancelReassignEventArgs args = new CancelReassignEventArgs(document, reassign);
				beforeRevokeWorkingCopy(this, args);
				reassign = args.Reassign;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After revocation.
		/// </summary>
		void IBCExtension.OnVersionWorkingCopyRevoked(BCDocument document, bool reassign)
		{
			EventHandler<ReassignEventArgs> afterRevokeWorkingCopy = AfterRevokeWorkingCopy;
			if (afterRevokeWorkingCopy != null)
			{
				afterRevokeWorkingCopy(this, new ReassignEventArgs(document, reassign));
			}
		}

		/// <summary>
		/// Before an old revision is restored; version is the revision being brought back.
		/// </summary>
		bool IBCExtension.OnVersionRestoring(BCDocument document, BCDocument version)
		{
			EventHandler<CancelVersionRestoreEventArgs> beforeRestoreVersion = BeforeRestoreVersion;
			if (beforeRestoreVersion != null)
			{
				CancelVersionRestoreEventArgs args = new CancelVersionRestoreEventArgs(document, version);
				beforeRestoreVersion(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the restore.
		/// </summary>
		void IBCExtension.OnVersionRestored(BCDocument document, BCDocument version)
		{
			EventHandler<VersionRestoreEventArgs> afterRestoreVersion = AfterRestoreVersion;
			if (afterRestoreVersion != null)
			{
				afterRestoreVersion(this, new VersionRestoreEventArgs(document, version));
			}
		}

		#endregion // Version

		#region WorkArea

		/// <summary>
		/// Occurs when a document is being assigned to a work area.
		/// </summary>
		[Category("BC Meridian WorkArea")]
		[Description("Occurs when a document is being assigned to a work area.")]
		public event EventHandler<CancelAssignToWorkAreaEventArgs> BeforeAssignToWP;

		/// <summary>
		/// Occurs when a document has been assigned to a work area.
		/// </summary>
		[Category("BC Meridian WorkArea")]
		[Description("Occurs when a document has been assigned to a work area.")]
		public event EventHandler<AssignToWorkAreaEventArgs> AfterAssignToWP;

		/// <summary>
		/// Occurs when a document is being discarded from a work area.
		/// </summary>
		[Category("BC Meridian WorkArea")]
		[Description("Occurs when a document is being discarded from a work area.")]
		public event EventHandler<CancelReassignToWorkAreaEventArgs> BeforeCancelDocument;

		/// <summary>
		/// Occurs when a document has been discarded from a work area.
		/// </summary>
		[Category("BC Meridian WorkArea")]
		[Description("Occurs when a document has been discarded from a work area.")]
		public event EventHandler<ReassignToWorkAreaEventArgs> AfterCancelDocument;

		/// <summary>
		/// Occurs when a work area state is being changed.
		/// </summary>
		[Category("BC Meridian WorkArea")]
		[Description("Occurs when a work area state is being changed.")]
		public event EventHandler<CancelWorkAreaTransitionEventArgs> BeforeChangeState;

		/// <summary>
		/// Occurs when a work area state has been changed.
		/// </summary>
		[Category("BC Meridian WorkArea")]
		[Description("Occurs when a work area state has been changed.")]
		public event EventHandler<WorkAreaTransitionEventArgs> AfterChangeState;

		/// <summary>
		/// Occurs when a document is being released from a work area.
		/// </summary>
		[Category("BC Meridian WorkArea")]
		[Description("Occurs when a document is being released from a work area.")]
		public event EventHandler<CancelReassignToWorkAreaEventArgs> BeforeReleaseDocument;

		/// <summary>
		/// Occurs when a document has been released from a work area.
		/// </summary>
		[Category("BC Meridian WorkArea")]
		[Description("Occurs when a document has been released from a work area.")]
		public event EventHandler<ReassignToWorkAreaEventArgs> AfterReleaseDocument;

		/// <summary>
		/// Before a document is assigned to a work area; veto only.
		/// </summary>
		bool IBCExtension.OnWorkAreaAssigning(BCWorkPackage workArea, BCDocument document)
		{
			EventHandler<CancelAssignToWorkAreaEventArgs> beforeAssignToWP = BeforeAssignToWP;
			if (beforeAssignToWP != null)
			{
				CancelAssignToWorkAreaEventArgs args = new CancelAssignToWorkAreaEventArgs(workArea, document);
				beforeAssignToWP(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the assignment.
		/// </summary>
		void IBCExtension.OnWorkAreaAssigned(BCWorkPackage workArea, BCDocument document)
		{
			EventHandler<AssignToWorkAreaEventArgs> afterAssignToWP = AfterAssignToWP;
			if (afterAssignToWP != null)
			{
				afterAssignToWP(this, new AssignToWorkAreaEventArgs(workArea, document));
			}
		}

		/// <summary>
		/// Before a work area moves through a transition.
		/// </summary>
		bool IBCExtension.OnWorkAreaStateChanging(BCWorkPackage workArea, BCWorkPackageTransition transition)
		{
			EventHandler<CancelWorkAreaTransitionEventArgs> beforeChangeState = BeforeChangeState;
			if (beforeChangeState != null)
			{
				CancelWorkAreaTransitionEventArgs args = new CancelWorkAreaTransitionEventArgs(workArea, transition);
				beforeChangeState(this, args);
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the state change.
		/// </summary>
		void IBCExtension.OnWorkAreaStateChanged(BCWorkPackage workArea, BCWorkPackageTransition transition)
		{
			EventHandler<WorkAreaTransitionEventArgs> afterChangeState = AfterChangeState;
			if (afterChangeState != null)
			{
				afterChangeState(this, new WorkAreaTransitionEventArgs(workArea, transition));
			}
		}

		/// <summary>
		/// Before a document is released from a work area; reassign can be changed and comes back
		/// through the ref.
		/// </summary>
		bool IBCExtension.OnWorkAreaReleasing(BCWorkPackage workArea, BCDocument document, ref bool reassign)
		{
			EventHandler<CancelReassignToWorkAreaEventArgs> beforeReleaseDocument = BeforeReleaseDocument;
			if (beforeReleaseDocument != null)
			{
				CancelReassignToWorkAreaEventArgs args = new CancelReassignToWorkAreaEventArgs(workArea, document, reassign);
				beforeReleaseDocument(this, args);
				reassign = args.Reassign;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the release.
		/// </summary>
		void IBCExtension.OnWorkAreaReleased(BCWorkPackage workArea, BCDocument document, bool reassign)
		{
			EventHandler<ReassignToWorkAreaEventArgs> afterReleaseDocument = AfterReleaseDocument;
			if (afterReleaseDocument != null)
			{
				afterReleaseDocument(this, new ReassignToWorkAreaEventArgs(workArea, document, reassign));
			}
		}

		/// <summary>
		/// Before a document is discarded from a work area. It is raised through
		/// BeforeCancelDocument, and reassign is editable as in the release case.
		/// </summary>
		bool IBCExtension.OnWorkAreaDiscarding(BCWorkPackage workArea, BCDocument document, ref bool reassign)
		{
			EventHandler<CancelReassignToWorkAreaEventArgs> beforeCancelDocument = BeforeCancelDocument;
			if (beforeCancelDocument != null)
			{
				CancelReassignToWorkAreaEventArgs args = new CancelReassignToWorkAreaEventArgs(workArea, document, reassign);
				beforeCancelDocument(this, args);
				reassign = args.Reassign;
				return !args.Cancel;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// After the discard, with the final reassign value.
		/// </summary>
		void IBCExtension.OnWorkAreaDiscarded(BCWorkPackage workArea, BCDocument document, bool reassign)
		{
			EventHandler<ReassignToWorkAreaEventArgs> afterCancelDocument = AfterCancelDocument;
			if (afterCancelDocument != null)
			{
				afterCancelDocument(this, new ReassignToWorkAreaEventArgs(workArea, document, reassign));
			}
		}

		#endregion // WorkArea
	}
}
