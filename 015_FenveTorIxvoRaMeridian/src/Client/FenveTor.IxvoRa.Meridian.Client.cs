using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using FenveTor.IxvoRa.Interop;
using ComTypes = FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Server;

namespace FenveTor.IxvoRa.Meridian.Client
{
	/// <summary>
	///   This object encapsulates COM AMFileInVault for use with .NET framework.
	/// </summary>
	public sealed class BCFileInVault : DisposableObject
	{
		private readonly FenveTor.IxvoRa.Interop.AMEdmUI.IAMFileInVault _theFileInVault;
		internal FenveTor.IxvoRa.Interop.AMEdmUI.IAMFileInVault TheFileInVault { get { ThrowIfDisposed(); return _theFileInVault; } }

		// ------------------------------------------------------------------------
		// .ctor
		// ------------------------------------------------------------------------
		/// <summary>
		///   Creates new instance of BCFileInVault class object.
		///   Before calling any method invokes Init() method.
		/// </summary>
		public BCFileInVault(BCRepository repository)
			: this(repository, null)
		{
		}

		/// <summary>
		///   Creates new instance of BCFileInVault class object.
		///   Before calling any method invokes Init() method.
		/// </summary>
		public BCFileInVault(BCRepository repository, BCServiceProvider services)
			: this(CreateTracedComInstance(), repository, services)
		{
		}

		private BCFileInVault(FenveTor.IxvoRa.Interop.AMEdmUI.IAMFileInVault objectToWrap, BCRepository repository, BCServiceProvider services)
			: base(objectToWrap)
		{
			// This check runs only after the COM instance has been created by the constructor
			// chain.
			if (repository == null) throw new ArgumentNullException("repository");

			// The traced wrapper is queried for the interface actually used. The base class keeps
			// objectToWrap for disposal.
			_theFileInVault = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMEdmUI.IAMFileInVault>(objectToWrap);
			// Init binds the repository and optional services once. Every later call relies on
			// this binding, and a null services argument is passed on as null.
			_theFileInVault.Init(repository.TheRepository, services == null ? null : services.TheServiceProvider);
		}

		private static FenveTor.IxvoRa.Interop.AMEdmUI.IAMFileInVault CreateTracedComInstance()
		{
			// Each instance gets its own new ComTracer. The items UI and folder UI wrappers use
			// the repository's ObjectTracer instead.
			return (FenveTor.IxvoRa.Interop.AMEdmUI.IAMFileInVault)ComInterceptor.GetWrapper(
				new IxvoRa.Interop.AMEdmUI.AMFileInVaultClass(), typeof(IxvoRa.Interop.AMEdmUI.IAMFileInVault), new ComTracer(), true);
		}
		// ------------------------------------------------------------------------

		/// <summary>
		///   This method is invoked when object is being deactivated.
		/// </summary>
		protected override void OnDispose()
		{
			// The IsDisposed guard keeps a repeated dispose from calling into the COM object
			// again.
			if (!IsDisposed)
			{
				// Init with nulls detaches the repository and services while the wrapped object is
				// still live. This must run before base.OnDispose, which owns the object passed to
				// the base constructor. The field is used rather than the property, whose
				// ThrowIfDisposed check is not wanted here.
				_theFileInVault.Init(null, null);
			}
			base.OnDispose();
		}

		/// <summary>
		///   Reads a file from vault.
		/// </summary>
		/// <param name="nameInVault">File name in vault.</param>
		/// <returns>File name which was in vault after read the file.</returns>
		public string ReadFromVault(string nameInVault)
		{
			string fileName;
			TheFileInVault.ReadFromVault(nameInVault, out fileName);

			return fileName;
		}

		/// <summary>
		///   Writes a file to vault.
		/// </summary>
		/// <param name="filePath">Path to local file.</param>
		/// <param name="nameInVault">File name in vault.</param>
		public void WriteToVault(string filePath, string nameInVault)
		{
			TheFileInVault.WriteToVault(filePath, nameInVault);
		}
	}

	/// <summary>
	///   This object encapsulates COM AMFind for use with .NET framework.
	/// </summary>
	public class BCFindDialog : DisposableObject
	{
		private readonly FenveTor.IxvoRa.Interop.AMFind.IAMFindUI2 _theFind;
		private readonly BCRepository _repository;
		private readonly BCServiceProvider _services;
		internal FenveTor.IxvoRa.Interop.AMFind.IAMFindUI2 TheFind { get { ThrowIfDisposed(); return _theFind; } }

		// ------------------------------------------------------------------------
		// .ctor
		// ------------------------------------------------------------------------
		/// <summary>
		///   Use this constructor, before using object's methods you should call Init method to initialize object.
		/// </summary>
		[Obsolete("The default constructor is deprecated. Use the parameterized constructor of the \"BCFindDialog\" class.", true)]
		public BCFindDialog()
			: base(null)
		{
			// Obsolete with error set to true already blocks compiled callers. The throw covers
			// calls made through reflection.
			throw new NotSupportedException();
		}

		/// <summary>
		///   Parameterized constructor sets TheRepository object then calls the Init method.
		/// </summary>
		public BCFindDialog(BCRepository repository)
			: this(repository, null)
		{
		}

		/// <summary>
		///   Parameterized constructor sets TheRepository object then calls the Init method.
		/// </summary>
		public BCFindDialog(BCRepository repository, BCServiceProvider services)
			: this(createTracedComInstance(), repository, services)
		{
		}

		private BCFindDialog(FenveTor.IxvoRa.Interop.AMFind.IAMFindUI objectToWrap, BCRepository repository, BCServiceProvider context)
			: base(objectToWrap)
		{
			// The wrapper is created for IAMFindUI, but all calls go through IAMFindUI2, which is
			// obtained by QueryInterface here.
			_theFind = Utils.QueryInterface<FenveTor.IxvoRa.Interop.AMFind.IAMFindUI2>(objectToWrap);

			// Repository and services are stored without checks. They are only used later, in
			// ShowDialog.
			_repository = repository;
			_services = context;
		}

		private static FenveTor.IxvoRa.Interop.AMFind.IAMFindUI createTracedComInstance()
		{
			return (FenveTor.IxvoRa.Interop.AMFind.IAMFindUI)ComInterceptor.GetWrapper(
				new FenveTor.IxvoRa.Interop.AMFind.AMFindClass(), typeof(IxvoRa.Interop.AMFind.IAMFindUI), new ComTracer(), true);
		}
		// ------------------------------------------------------------------------

		/// <summary>
		///   This property is deprecated. Use ChangedDocumentIDs property.
		/// </summary>
		[Obsolete("This property is deprecated. Use \"ChangedDocumentIDs\" property.", true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public object ChangedDocuments { get { throw new NotSupportedException(); } }

		/// <summary>
		///   This property returns array of documents IDs which were changed (only filename) during the last search.
		/// </summary>
		public string[] ChangedDocumentIDs
		{
			get
			{
				object results = TheFind.ChangedDocuments;
				// A null result becomes an empty array, so callers can enumerate without a null
				// check.
				if (results == null) return new string[0];

				// Each entry of ChangedDocuments is itself an object array. The cast throws
				// InvalidCastException if the result has any other shape.
				object[] changedDocs = (object[])results;
				string[] changedIDs = new string[changedDocs.Length];

				for (int i = 0; i < changedDocs.Length; i++)
				{
					// Element 1 of each inner array is taken as the ID. An entry with fewer than
					// two items throws IndexOutOfRangeException, and a null element at index 1
					// throws NullReferenceException.
					object[] changedDoc = (object[])changedDocs[i];
					changedIDs[i] = changedDoc[1].ToString();
				}

				return changedIDs;
			}
		}

		/// <summary>
		///   Sets whether the search should not be limited to "ERROR" and "CHECKEDOUT" states documents.
		/// </summary>
		public bool GlobalSearch { get; set; }

		/// <summary>
		///   Gets selection's ID created with MakeSelection().
		/// </summary>
		public string SelectionID { get; private set; }

		/// <summary>
		///   This AMFind method opens the Find Documents dialog box for the selected folder.
		/// </summary>
		/// <returns>System.Boolean object indicates whether selection was successfully made.</returns>
		public bool ShowDialog()
		{
			return ShowDialog(null);
		}

		/// <summary>
		///   This AMFind method opens the Find Documents dialog box for the selected folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <returns>System.Boolean object indicates whether selection was successfully made.</returns>
		public bool ShowDialog(IWin32Window owner)
		{
			// The old ID is cleared first. If MakeSelection throws, SelectionID does not still
			// hold the result of an earlier search.
			SelectionID = null;

			// The repository from the constructor is dereferenced here without a prior check, so
			// it must not be null. GlobalSearch is read at call time, so it must be set before
			// ShowDialog.
			SelectionID = TheFind.MakeSelection(Utils.GetOwnerHandle(owner), _repository.TheRepository, _services == null ? null : _services.TheServiceProvider, GlobalSearch);

			// Any non-null ID counts as a made selection. Null means nothing was selected.
			return (SelectionID != null);
		}
	}

	/// <summary>
	///   BCEdmItemsUI object encapsulates COM AMEdmItemsUI object for use with .NET framework.
	/// </summary>
	public class BCEdmItemsUI : DisposableObject
	{
		private readonly FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu _theEdmItemsUIMenu;
		internal FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu TheEdmItemsUIMenu { get { ThrowIfDisposed(); return _theEdmItemsUIMenu; } }
		/// <summary>
		/// Each access to these properties does a fresh QueryInterface through TheEdmItemsUIMenu.
		/// They all throw once the object is disposed, and nothing is cached.
		/// </summary>
		private ComTypes.AMEdmUI.IAMEdmItemsUIMenu2 TheEdmItemsUIMenu2 { get { return Utils.QueryInterface<ComTypes.AMEdmUI.IAMEdmItemsUIMenu2>(TheEdmItemsUIMenu); } }
		private ComTypes.AMEdmUI.IAMEdmItemsUICommands theEdmItemsUICommands { get { return Utils.QueryInterface<ComTypes.AMEdmUI.IAMEdmItemsUICommands>(TheEdmItemsUIMenu); } }
		private ComTypes.AMEdmUI.IAMEdmItemsUICommands2 theEdmItemsUICommands2 { get { return Utils.QueryInterface<ComTypes.AMEdmUI.IAMEdmItemsUICommands2>(TheEdmItemsUIMenu); } }
		private ComTypes.AMEdmUI.IAMEdmItemsUIPersist theEdmItemsUIPersist { get { return Utils.QueryInterface<ComTypes.AMEdmUI.IAMEdmItemsUIPersist>(TheEdmItemsUIMenu); } }

		// ------------------------------------------------------------------------
		// .ctor
		// ------------------------------------------------------------------------
		/// <summary>
		///   Use this constructor, before using object's methods you should call Init method to initialize object.
		/// </summary>
		[Obsolete("The default constructor is deprecated. Use the parameterized constructor of the \"BCEdmItemsUI\" class.", true)]
		public BCEdmItemsUI()
			: base(null)
		{
			// Like the other blocked constructors, this throws for any call that bypasses the
			// compile-time error.
			throw new NotSupportedException();
		}

		/// <summary>
		///   Parameterized constructor sets TheFSObject object then calls the Init method.
		/// </summary>
		/// <param name="anObject">FSObject object like folder, document.</param>
		public BCEdmItemsUI(BCFSObject anObject)
			: this(anObject, null)
		{
		}

		/// <summary>
		///   Parameterized constructor sets TheFSObject object then calls the Init method.
		/// </summary>
		/// <param name="anObject">FSObject object like folder, document.</param>
		/// <param name="services">Extended context.</param>
		public BCEdmItemsUI(BCFSObject anObject, BCServiceProvider services)
			: this(createTracedComInstance(anObject), anObject.TheFSObject, null, services)
		{
		}

		/// <summary>
		///   Parameterized constructor sets TheDocument object then calls the Init method.
		/// </summary>
		/// <param name="document">Document which Edm menu will be shown.</param>
		/// <param name="documentToCompare">The second document used for compare operation.</param>
		public BCEdmItemsUI(BCDocument document, BCDocument documentToCompare)
			: this(document, documentToCompare, null)
		{
		}

		/// <summary>
		///   Parameterized constructor sets TheDocument object then calls the Init method.
		/// </summary>
		/// <param name="document">Document which Edm menu will be shown.</param>
		/// <param name="documentToCompare">The second document used for compare operation.</param>
		/// <param name="services">Extended context.</param>
		public BCEdmItemsUI(BCDocument document, BCDocument documentToCompare, BCServiceProvider services)
			: this(createTracedComInstance(document), document != null ? document.TheDocument : null, documentToCompare != null ? documentToCompare.TheDocument : null, services)
		{
		}

		/// <summary>
		///   Parameterized constructor sets parameters then calls the Init method.
		/// </summary>
		/// <param name="repository">Repository.</param>
		/// <param name="documentIDs">Document IDs.</param>
		public BCEdmItemsUI(BCRepository repository, IEnumerable<string> documentIDs)

			: this(repository, documentIDs, null)
		{
		}

		/// <summary>
		///   Parameterized constructor sets parameters then calls the Init method.
		/// </summary>
		/// <param name="repository">Repository.</param>
		/// <param name="documentIDs">Document IDs.</param>
		/// <param name="services">Extended context.</param>
		public BCEdmItemsUI(BCRepository repository, IEnumerable<string> documentIDs, BCServiceProvider services)
			: this(createTracedComInstance(repository), repository.TheRepository, Utils.ConvertCollectionToArray(documentIDs, true), services)
		{
		}

		/// <summary>
		/// comObject is a file system object, a document or a repository. array is the compare
		/// document, null, or the array of document IDs, depending on which public constructor was
		/// used.
		/// </summary>
		private BCEdmItemsUI(FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu objectToWrap, object comObject, object array, BCServiceProvider services)
			  : base(objectToWrap)
		{
			// Unlike the file and find wrappers, the object is stored without a QueryInterface,
			// because the factory already returns the menu interface.
			_theEdmItemsUIMenu = objectToWrap;

			// The persist interface is queried from the menu object stored just above, so
			// _theEdmItemsUIMenu must be assigned before this call. Init takes the array by ref,
			// so it needs a local variable.
			theEdmItemsUIPersist.Init(comObject, ref array, services == null ? null : services.TheServiceProvider);
		}

		private static FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu createTracedComInstance(BCRepositoryObject anObject)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");

			// Calls made through this wrapper are traced with the tracer of the object's own
			// repository.
			return (FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu)ComInterceptor.GetWrapper(
				new FenveTor.IxvoRa.Interop.AMEdmUI.AMEdmItemsUIClass(), typeof (IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu), anObject.Repository.ObjectTracer, true);
		}

		private static FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu createTracedComInstance(BCRepository repository)
		{
			if (repository == null) throw new ArgumentNullException("repository");

			return (FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu)ComInterceptor.GetWrapper(
				new FenveTor.IxvoRa.Interop.AMEdmUI.AMEdmItemsUIClass(), typeof (IxvoRa.Interop.AMEdmUI.IAMEdmItemsUIMenu), repository.ObjectTracer, true);
		}
		// ------------------------------------------------------------------------

		/// <summary>
		///   This method is invoked when object is being deactivated.
		/// </summary>
		protected override void OnDispose()
		{
			if (!IsDisposed)
			{
				object args = null;
				// The ref parameter needs a variable, so null is passed through a local. This
				// detaches the bound object and array before base disposal.
				theEdmItemsUIPersist.Init(null, ref args, null);
			}

			base.OnDispose();
		}

		/// <summary>
		///   Initializes library UI object.
		/// </summary>
		[Obsolete("This method is deprecated. Use the parameterized constructor of the \"BCEdmItemsUI\" class.", true)]
		public void Init()
		{
			// Initialisation happens in the constructors, so this entry point only throws.
			throw new NotSupportedException();
		}

		/// <summary>
		///   This AMEdmItemsUI method returns available command count.
		/// </summary>
		/// <returns>System.Int32 object which specifies available command count.</returns>
		public int CommandsCount { get { return TheEdmItemsUIMenu.CommandsCount; } }

		/// <summary>
		///   Invokes Edm UI menu command. Raises the MeridianException when command can't be executed.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, represents the parent of a modal dialog box.</param>
		/// <param name="command">ItemCommand enumerator which specifies which command will be invoked.(e.g ItemCommand.AMIC_CHECKIN)</param>
		public void InvokeCommand(IWin32Window owner, ItemCommand command)
		{
			// Passing null args routes to the plain InvokeCommand interface rather than
			// InvokeCommandEx.
			InvokeCommand(owner, command, null);
		}

		/// <summary>
		///   This AMEdmItemsUI method returns last result.
		/// </summary>
		/// <returns>System.Array object instance represents last method result.</returns>
		public Array LastResult
		{
			// A null result becomes an empty jagged array, so callers never receive null.
			get { return (Array)TheEdmItemsUIMenu.LastResult ?? new object[0][]; }
		}

		/// <summary>
		///   This AMEdmItemsUI method returns command ID for specified index.
		/// </summary>
		/// <param name="index">Index of the command which wanted.</param>
		/// <returns>System.Int32 object which specified command ID.</returns>
		public ItemCommand CommandID(int index)
		{
			// The index is narrowed to short. In an unchecked context an index above 32767 wraps,
			// for example 40000 becomes -25536.
			return (ItemCommand)TheEdmItemsUIMenu.get_CommandID((short)index);
		}

		/// <summary>
		///   This AMEdmItemsUI method returns command status for specified index.
		/// </summary>
		/// <param name="index">Index of the command which wanted.</param>
		/// <returns>System.Int32 object which specified command status.</returns>
		public ItemCommandFlags CommandStatus(int index)
		{
			// The raw status value is cast straight to the flags enum, so bits with no named
			// member are kept as they are.
			return ((ItemCommandFlags)TheEdmItemsUIMenu.get_CommandStatus((short)index));
		}

		/// <summary>
		///   This AMEdmItemsUI method returns command string by index.
		/// </summary>
		/// <param name="index">Index of the command which wanted.</param>
		/// <returns>System.String object that represents command string.</returns>
		public string CommandString(int index)
		{
			return CommandString(index, ItemCommandKind.AMICT_NAME);
		}

		/// <summary>
		///   This AMEdmItemsUI method returns command string by index.
		/// </summary>
		/// <param name="index">Index in the command array</param>
		/// <param name="type">Type of the command string to use</param>
		/// <returns>System.String object that represents command string.</returns>
		public string CommandString(int index, ItemCommandKind type)
		{
			return TheEdmItemsUIMenu.get_CommandString((short)index, (FenveTor.IxvoRa.Interop.AMEdmUI.AMEDMITEMS_COMTYPES)type);
		}

		/// <summary>
		///   Invokes Edm UI menu command. Raises the MeridianException when command can't be executed.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, represents the parent of a modal dialog box.</param>
		/// <param name="command">ItemCommand enumerator which specifies which command will be invoked.(e.g ItemCommand.AMIC_CHECKIN)</param>
		/// <param name="args">Object array which specifies optional extended commands.</param>
		public void InvokeCommand(IWin32Window owner, ItemCommand command, IEnumerable<object> args)
		{
			try
			{
				if (args != null)
				{
					// A non-null args collection, even an empty one, selects the extended
					// InvokeCommandEx path. Null selects the plain InvokeCommand.
					object argsSafeArray = Utils.ConvertCollectionToArray(args);
					// The converted array goes by ref, so it is held in an object local.
					TheEdmItemsUIMenu2.InvokeCommandEx(Utils.GetOwnerHandle(owner), (int)command, ref argsSafeArray);
				}
				else
				{
					TheEdmItemsUIMenu.InvokeCommand(Utils.GetOwnerHandle(owner), (int)command);
				}
			}
			catch (MeridianException e)
			{
				// Only these two inner exception shapes are treated as a quiet end of the command.
				// Any other MeridianException, including one with no inner exception, is rethrown.
				var comException = e.InnerException as System.Runtime.InteropServices.COMException;
				var sehException = e.InnerException as System.Runtime.InteropServices.SEHException;
				// The error codes are cast to uint because ErrorCode is a signed int, and failure
				// HRESULTs are negative. Without the cast, 0x80004004 read as int is -2147467260,
				// which never equals the uint literal 2147500036. Since && binds tighter than ||,
				// this tests (COM error and E_ABORT) or (SEH error and E_FAIL).
				if (comException != null && ((uint)comException.ErrorCode) == 0x80004004 || sehException != null && ((uint)sehException.ErrorCode) == 0x80004005)
				{
					// For the matched codes the command ends without error, so callers cannot tell
					// this from a command that completed.
					return;
				}
				// A bare throw keeps the original stack trace of the MeridianException.
				throw;
			}
		}

		/// <summary>
		///   This AMEdmItemsUI command puts the selected object in to the workspace selection.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="selection">BCSelection object represents selection object in workspace.</param>
		public void Add2Selection(IWin32Window owner, BCSelection selection)
		{
			// Checked here because selection.TheSelection would otherwise throw a
			// NullReferenceException.
			if (selection == null) throw new ArgumentNullException("selection");

			theEdmItemsUICommands.Add2Selection(Utils.GetOwnerHandle(owner), selection.TheSelection);
		}

		/// <summary>
		///   This AMEdmItemsUI command puts the selected object in to the work list.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="workList">BCWorkList object represents work list object in workspace.</param>
		public void Add2WorkList(IWin32Window owner, BCWorkList workList)
		{
			// Checked here because workList.TheWorkList would otherwise throw a
			// NullReferenceException.
			if (workList == null) throw new ArgumentNullException("workList");

			theEdmItemsUICommands.Add2WorkList(Utils.GetOwnerHandle(owner), workList.TheWorkList);
		}

		/// <summary>
		///   This AMEdmItemsUI command sets the specified document workflow state.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		///<param name="caption">(optional) The caption of the transition. This parameter will be presented at the top of the comment dialog and at the history.</param>
		///<param name="state">(optional) The workflow state to set for the document. If omitted (or set to DWF_NULL) the dialog will allow the user to specify the state.</param>
		///<param name="comment">(optional) The comment specified by the user for the state transition.</param>
		///<param name="todoUserName">(optional) Indicates who will be set as next user to be notified about the activity in this document.</param>
		public void ChangeWFState(IWin32Window owner, string caption, DocumentWorkflowFlags state, string comment, string todoUserName)
		{
			theEdmItemsUICommands.ChangeWFState(Utils.GetOwnerHandle(owner), caption, (FenveTor.IxvoRa.Interop.AMEdm.DWF_STATES)state, comment, todoUserName);
		}

		/// <summary>
		///   This is a method of the AMEdmItemWUI interface that makes a specified document state transition in a work package.When the client creates a new AMEdmItemsWUI object (the AMEdmItemsWUI object is created typically on such notifications as AMNP_WORKPACKAGE , AMNP_WPTRANSITION , AMNP_DOCUMENTS ), it should call this method so that Meridian raise a standard UI pop-up window for the workflow state transition for the selected documents.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="workPackage">Work Package object</param>
		/// <param name="transition">Work Package Transition object</param>
		public void OnChangeWAState(IWin32Window owner, BCWorkPackage workPackage, BCWorkPackageTransition transition)
		{
			// A null work package or transition is passed as null, not rejected.
			theEdmItemsUICommands.OnChangeWAState(
				Utils.GetOwnerHandle(owner),
				workPackage == null ? null : workPackage.TheWorkPackage,
				transition == null ? null : transition.TheWorkPackageTransition);
		}

		/// <summary>
		///   Executes workflow automation item.
		/// </summary>
		/// <param name="owner">Owner window to attach to or null.</param>
		/// <param name="transitionID">Transition ID to perform.</param>
		/// <param name="definitionID">Workflow ID. Check BCWorkflow list by definition name</param>
		/// <param name="comment">Comment for transition from this workflow</param>
		/// <param name="todoUserNames">User names for next step actor.</param>
		public void ExecuteCWFTransition(IWin32Window owner, string transitionID, string definitionID, string comment, IEnumerable<string> todoUserNames)
		{
			// The user names are converted into an object so they can be passed by ref.
			object todoUserNamesSafearray = Utils.ConvertCollectionToArray(todoUserNames);

			theEdmItemsUICommands2.ExecuteCWFTransition(Utils.GetOwnerHandle(owner), transitionID, definitionID, comment, ref todoUserNamesSafearray);
		}

		/// <summary>
		///   Executes workflow automation item in Process Management.
		/// </summary>
		/// <param name="owner">Owner window to attach to or null.</param>
		/// <param name="transitionID">Transition ID to perform.</param>
		/// <param name="definitionID">Workflow ID. Check BCWorkflow list by definition name</param>
		/// <param name="comment">Comment for transition from this workflow</param>
		/// <param name="managerUserNames">User names for next step actor.</param>
		public void ExecutePWFTransition(IWin32Window owner, string transitionID, string definitionID, string comment, IEnumerable<string> managerUserNames)
		{
			object managerUserNamesSafearray = Utils.ConvertCollectionToArray(managerUserNames);

			theEdmItemsUICommands2.ExecutePWFTransition(Utils.GetOwnerHandle(owner), transitionID, definitionID, comment, ref managerUserNamesSafearray);
		}

		/// <summary>
		///   This AMEdmItemsUI method is used for setting the process flags.
		///   Other flags like docsPerTransaction will be kept at their current value.
		///   Note: if flags values are default value , this method can be omitted.
		/// </summary>
		/// <param name="flags">Flags for the process.</param>
		public void SetOptions(ItemOptionFlags flags)
		{
			// The one-argument form passes 30 as docsPerTransaction.
			SetOptions(flags, 30);
		}

		/// <summary>
		///   This AMEdmItemsUI method is used for setting the process flags and the granularity.
		///   Note: if flags' and docsPerTransaction's valus are default value , this method can be omitted.
		/// </summary>
		/// <param name="flags">Flags for the process.</param>
		/// <param name="docsPerTransaction">Indicates how many documents to operate on.</param>
		public void SetOptions(ItemOptionFlags flags, int docsPerTransaction)
		{
			theEdmItemsUIPersist.SetOptions((int)flags, docsPerTransaction);
		}

		/// <summary>
		///   This AMEdmItemsUI method is used by the command party to specify additional process flags.
		/// </summary>
		/// <param name="name">Custom property name.</param>
		/// <param name="value">Custom property value.</param>
		public void SetNamedOption(string name, object value)
		{
			// The value is passed by ref, so it goes through the parameter variable itself.
			theEdmItemsUIPersist.SetNamedOption(name, ref value);
		}
	}

	/// <summary>
	///   This object encapsulates COM AMFolderUICache for use with .NET framework.
	/// </summary>
	public class BCFolderUI : DisposableObject
	{
		private readonly FenveTor.IxvoRa.Interop.AMEdmUI.AMFolderUI _theFolder;
		private readonly BCFolder _folder;
		internal FenveTor.IxvoRa.Interop.AMEdmUI.AMFolderUI TheFolder { get { ThrowIfDisposed(); return _theFolder; } }

		/// <summary>
		/// As with the items UI, each access queries the folder object again and throws after
		/// disposal.
		/// </summary>
		private ComTypes.AMEdmUI.IAMEdmUICache theEdmUICache { get { return Utils.QueryInterface<ComTypes.AMEdmUI.IAMEdmUICache>(TheFolder); } }
		private ComTypes.AMEdmUI.IAMEdmUINew theEdmUINew { get { return Utils.QueryInterface<ComTypes.AMEdmUI.IAMEdmUINew>(TheFolder); } }
		private ComTypes.AMEdmUI.IAMEdmUIPersist theEdmUIPersist { get { return Utils.QueryInterface<ComTypes.AMEdmUI.IAMEdmUIPersist>(TheFolder); } }

		// ------------------------------------------------------------------------
		// .ctor
		// ------------------------------------------------------------------------
		/// <summary>
		///   Use this constructor, before using object's methods you should call Init method to initialize object.
		/// </summary>
		[Obsolete("The default constructor is deprecated. Use the parameterized constructor of the \"BCFolderUI\" class.", true)]
		public BCFolderUI()
			: base(null)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		///   Parameterized constructor sets TheFolder object then calls the Init method.
		/// </summary>
		/// <param name="folder">the folder which will be handled.</param>
		public BCFolderUI(BCFolder folder)
			: this(folder, null)
		{
		}

		/// <summary>
		///   Parameterized constructor sets TheFolder object then calls the Init method.
		/// </summary>
		/// <param name="folder">the folder which will be handled.</param>
		/// <param name="services">Extended context.</param>
		public BCFolderUI(BCFolder folder, BCServiceProvider services)
			: this(createTracedComInstance(folder), folder, services)
		{
		}

		private BCFolderUI(FenveTor.IxvoRa.Interop.AMEdmUI.AMFolderUI objectToWrap, BCFolder folder, BCServiceProvider services)
			: base(objectToWrap)
		{
			// The folder is kept so NewDocument can reach its repository and Folder can return it.
			_folder = folder;
			_theFolder = objectToWrap;

			// A null folder never reaches here, because the factory in the public constructor
			// throws ArgumentNullException first. _theFolder must be set before this line, since
			// theEdmUIPersist reads it.
			theEdmUIPersist.Init(folder.TheFolder, services == null ? null : services.TheServiceProvider);
		}

		private static FenveTor.IxvoRa.Interop.AMEdmUI.AMFolderUI createTracedComInstance(BCRepositoryObject anObject)
		{
			if (anObject == null) throw new ArgumentNullException("anObject");

			return (FenveTor.IxvoRa.Interop.AMEdmUI.AMFolderUI)ComInterceptor.GetWrapper(
				new FenveTor.IxvoRa.Interop.AMEdmUI.AMFolderUIClass(), typeof (IxvoRa.Interop.AMEdmUI.AMFolderUI), anObject.Repository.ObjectTracer, true);
		}
		// ------------------------------------------------------------------------

		/// <summary>
		///   This method is invoked when object is being deactivated.
		/// </summary>
		protected override void OnDispose()
		{
			if (!IsDisposed)
			{
				// Detaches the folder and services before base.OnDispose, while the folder UI
				// object is still usable.
				theEdmUIPersist.Init(null, null);
			}

			base.OnDispose();
		}

		/// <summary>
		///   Gets current folder.
		/// </summary>
		public BCFolder Folder { get { return _folder; } }

		/// <summary>
		///   This method is deprecated. Use the parameterized constructor.
		/// </summary>
		[Obsolete("This method is deprecated. Use the parameterized constructor of the \"BCFolderUI\" class.", true)]
		public void Init()
		{
			// Initialisation happens in the constructors, so this entry point only throws.
			throw new NotSupportedException();
		}

		/// <summary>
		///   This AMFolderUICache method returns whether the folder is AMFS.
		/// </summary>
		/// <returns>System.Boolean object.</returns>
		public bool IsAmfs
		{
			get { return theEdmUICache.IsAmfs; }
		}

		/// <summary>
		///   This AMFolderUICache method returns folder is synchronized or not.
		/// </summary>
		/// <returns>CacheSyncKind enumerator that indicates whether folder is synchronized or not.</returns>
		public CacheSyncKind Status
		{
			// The raw status is cast to the same enum used for sync requests, so one enum
			// describes both.
			get { return (CacheSyncKind)theEdmUICache.Status; }
		}

		/// <summary>
		///   This AMFolderUICache synchronizes folder's cache.
		///   Asynchronous operations returns immediately but cache files are read only (deletion is not allowed).
		///   When an asynchronous operation is completed, the AMMsg_AsyncOpFinished notification is sent to all observers.
		/// </summary>
		/// <param name="syncType">CacheSyncKind enumerator that indicates synchronize operation type (AsyncFull, AsyncFast, SyncFull).</param>
		public void Sync(CacheSyncKind syncType)
		{
			theEdmUICache.Sync((int)syncType);
		}

		/// <summary>
		///   This AMFolderUICache method returns location of the cache.
		/// </summary>
		/// <returns>System.String object that represents location of synchronized folder.</returns>
		public string Location()
		{
			return Location(CacheSyncKind.AMUICACHE_DEFAULT);
		}

		/// <summary>
		///   This AMFolderUICache method returns location of the cache.
		/// </summary>
		/// <returns>System.String object that represents location of synchronized folder.</returns>
		public string Location(CacheSyncKind syncType)
		{
			return theEdmUICache.get_Location((int)syncType);
		}

		/// <summary>
		///   This AMFolderUINew method copies selected documents into specified folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="documentIDs">Array of document ID that are wanted to be copied.</param>
		public void CopyDocuments(IWin32Window owner, IEnumerable<string> documentIDs)
		{
			// The converted ID array goes by ref, so it is held in an object local.
			object array = Utils.ConvertCollectionToArray(documentIDs, true);

			theEdmUINew.CopyDocuments(Utils.GetOwnerHandle(owner), ref array);
		}

		/// <summary>
		///   This AMFolderUINew method imports files to the folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="filePaths">File list which will be imported.</param>
		public void ImportFiles(IWin32Window owner, IEnumerable<string> filePaths)
		{
			ImportFiles(owner, filePaths, null);
		}

		/// <summary>
		///   This AMFolderUINew method imports files to the folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="filePaths">File list which will be imported.</param>
		/// <param name="selectionID">ID of the new selection of created work objects.</param>
		public void ImportFiles(IWin32Window owner, IEnumerable<string> filePaths, string selectionID)
		{
			object array = Utils.ConvertCollectionToArray(filePaths, true);

			// A null selectionID is passed on as null.
			theEdmUINew.ImportFiles(Utils.GetOwnerHandle(owner), ref array, selectionID);
		}

		/// <summary>
		///   This AMFolderUINew method returns last result.
		/// </summary>
		/// <returns>System.Array object instance represents last method result.</returns>
		public Array LastResult
		{
			// As in the items UI, a null result becomes an empty jagged array.
			get { return (Array)theEdmUINew.LastResult ?? new object[0][]; }
		}

		/// <summary>
		///   This AMFolderUINew method creates a new document in the folder.
		/// </summary>
		/// <returns>BCDocument object that is created (null if none was created).</returns>
		public BCDocument NewDocument()
		{
			NewDocFlags dummy;
			// The short overloads pass no dialog and discard the returned flags through a
			// throwaway local.
			return NewDocument(null, null, null, null, null, NewDialogKind.AMEDMUI_NODLG, null, out dummy);
		}

		/// <summary>
		///   This AMFolderUINew method creates a new document in the folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="name">Name of the document to be created.</param>
		/// <returns>BCDocument object that is created (null if none was created).</returns>
		public BCDocument NewDocument(IWin32Window owner, string name)
		{
			NewDocFlags dummy;
			return NewDocument(owner, name, null, null, null, NewDialogKind.AMEDMUI_NODLG, null, out dummy);
		}

		/// <summary>
		///   This AMFolderUINew method creates a new document in the folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="name">Name of the document to be created.</param>
		/// <param name="typeIDOrName">typeIDOrName of the new document.</param>
		/// <param name="templateIDorWinName">templateIDorWinName of the new document.</param>
		/// <returns>BCDocument object that is created (null if none was created).</returns>
		public BCDocument NewDocument(IWin32Window owner, string name, string typeIDOrName, string templateIDorWinName)
		{
			NewDocFlags dummy;
			return NewDocument(owner, name, typeIDOrName, templateIDorWinName, null, NewDialogKind.AMEDMUI_NODLG, null, out dummy);
		}

		/// <summary>
		///   This AMFolderUINew method creates a new document in the folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="name">Name of the document to be created.</param>
		/// <param name="typeIDOrName">typeIDOrName of the new document.</param>
		/// <param name="templateIDorWinName">templateIDorWinName of the new document.</param>
		/// <param name="filePath">File path of the new document if imported from a file. (If null, an empty document of the desired type will be created)</param>
		/// <returns>BCDocument object that is created (null if none was created).</returns>
		public BCDocument NewDocument(IWin32Window owner, string name, string typeIDOrName, string templateIDorWinName, string filePath)
		{
			NewDocFlags dummy;
			return NewDocument(owner, name, typeIDOrName, templateIDorWinName, filePath, NewDialogKind.AMEDMUI_NODLG, null, out dummy);
		}

		/// <summary>
		///   This AMFolderUINew method creates a new document in the folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="name">Name of the document to be created.</param>
		/// <param name="typeIDOrName">typeIDOrName of the new document.</param>
		/// <param name="templateIDorWinName">templateIDorWinName of the new document.</param>
		/// <param name="filePath">File path of the new document if imported from a file. (If null, an empty document of the desired type will be created)</param>
		/// <param name="dialogType">Indicates whether the profile dialog should be displayed.</param>
		/// <param name="dialogTitle">Title for the profile dialog.</param>
		/// <returns>BCDocument object that is created (null if none was created).</returns>
		public BCDocument NewDocument(IWin32Window owner, string name, string typeIDOrName, string templateIDorWinName, string filePath, NewDialogKind dialogType, string dialogTitle)
		{
			NewDocFlags dummy;
			return NewDocument(owner, name, typeIDOrName, templateIDorWinName, filePath, dialogType, dialogTitle, out dummy);
		}

		/// <summary>
		///   This AMFolderUINew method creates a new document in the folder.
		/// </summary>
		/// <param name="owner">The Win32 window handle wrapper object, that owns the progress window.</param>
		/// <param name="name">Name of the document to be created.</param>
		/// <param name="typeIDOrName">typeIDOrName of the new document.</param>
		/// <param name="templateIDorWinName">templateIDorWinName of the new document.</param>
		/// <param name="filePath">File path of the new document if imported from a file. (If null, an empty document of the desired type will be created)</param>
		/// <param name="dialogType">Indicates whether the profile dialog should be displayed.</param>
		/// <param name="dialogTitle">Title for the profile dialog.</param>
		/// <param name="flags">Flags return values</param>
		/// <returns>BCDocument object that is created (null if none was created).</returns>
		public BCDocument NewDocument(IWin32Window owner, string name, string typeIDOrName, string templateIDorWinName, string filePath, NewDialogKind dialogType, string dialogTitle, out NewDocFlags flags)
		{
			// The COM call takes type and template by ref as object, so they are copied into
			// locals. Any value the call writes back is not returned to the caller.
			object type = typeIDOrName;
			object template = templateIDorWinName;
			int actualFlags;
			object document = theEdmUINew.NewDocument(Utils.GetOwnerHandle(owner), name, ref type, ref template, filePath, (FenveTor.IxvoRa.Interop.AMEdmUI.AMUINEWDLGTYPES)dialogType, dialogTitle, out actualFlags);
			// flags is only assigned after the COM call returns. If that call throws, the
			// exception propagates and no document is wrapped.
			flags = (NewDocFlags)actualFlags;

			// The document is wrapped through the repository of the folder given to the
			// constructor, so that folder must still be usable here.
			return _folder.Repository.GetWrapper<BCDocument>(document);
		}

		/// <summary>
		///   This AMEdmItemsUI method is used for setting the process flags.
		///   Other flags like docsPerTransaction will be kept at their current value.
		///   Note: if flags values are default value , this method can be omitted.
		/// </summary>
		/// <param name="flags">Flags for the process.</param>
		public void SetOptions(ItemOptionFlags flags)
		{
			// Both SetOptions overloads of the folder UI go to the IAMEdmUINew interface, not to
			// an items UI object. The one-argument form passes 30 as docsPerTransaction.
			SetOptions(flags, 30);
		}

		/// <summary>
		///   This AMEdmItemsUI method is used for setting the process flags and the granularity.
		///   Note: if flags' and docsPerTransaction's valus are default value , this method can be omitted.
		/// </summary>
		/// <param name="flags">Flags for the process.</param>
		/// <param name="docsPerTransaction">Indicates how many documents to operate on.</param>
		public void SetOptions(ItemOptionFlags flags, int docsPerTransaction)
		{
			theEdmUINew.SetOptions((int)flags, docsPerTransaction);
		}
	}
}
