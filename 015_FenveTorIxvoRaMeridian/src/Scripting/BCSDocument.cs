/*
 * Wraps a native document for scripts, narrowing it to IASDocument4 once in the constructor and
 * sending members through TheDocument, which checks disposal first. Related native objects such as
 * the briefcase, users, folders, master document and workflow state come back wrapped through
 * Metadata.GetWrapper. Some getters return null for a null native value; others pass the value
 * straight through. Methods with optional native parameters replace null comments, states,
 * transitions and name lists with Missing.Value, which COM interop treats as an omitted argument.
 * Name lists are converted to arrays through Utils, and named properties go through the nested
 * DocumentPropertyCollection.
 */
using FenveTor.IxvoRa.Interop;
using FenveTor.IxvoRa.Interop.AMAutoSO;
using FenveTor.IxvoRa.Meridian.Client;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using As = FenveTor.IxvoRa.Interop.AMAutoSO;
using System.ComponentModel;

namespace FenveTor.IxvoRa.Meridian.Scripting
{
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Integrating with Interop requires extensive use of multiple classes.")]
	[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "double", Justification = "It is the correct native type.")]
	public class BCSDocument : BCScriptObject
	{
		readonly IASDocument4 _theDocument;
		/// <summary>
		/// Members reach the native document through here, so ThrowIfDisposed runs before any
		/// native call.
		/// </summary>
		internal IASDocument4 TheDocument
		{
			get
			{
				ThrowIfDisposed();
				return _theDocument;
			}
		}

		/// <summary>
		/// The incoming object is queried once for IASDocument4, and that result is what the
		/// members use. Properties is created here so it is never null on a constructed document.
		/// </summary>
		BCSDocument(IASDocument objectToWrap, BCSMetadata metadata) : base(objectToWrap, metadata)
		{
			_theDocument = Utils.QueryInterface<IASDocument4>(objectToWrap);
			this.Properties = new DocumentPropertyCollection(this);
		}

		public BCSBriefcase Briefcase
		{
			get
			{
				// Returns null rather than passing a null native briefcase to GetWrapper.
				var nativeBriefcase = TheDocument.Briefcase;

				if (nativeBriefcase == null)
					return null;

				return Metadata.GetWrapper<BCSBriefcase>(nativeBriefcase);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1819:PropertiesShouldNotReturnArrays", Justification="This API returns the underlying COM type.")]
		public string[] CWFManagers
		{
			get
			{
				// The native value is an object holding strings; Utils.ConvertObjectStringsToArray
				// builds a new string array on each read.
				return Utils.ConvertObjectStringsToArray(TheDocument.CWFManagers);
			}
		}

		public BCSWorkflowState CWFState
		{
			get
			{
				// The native state goes to GetWrapper with no null short-circuit, unlike
				// Briefcase.
				return Metadata.GetWrapper<BCSWorkflowState>(TheDocument.CWFState);
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1819:PropertiesShouldNotReturnArrays", Justification="This API returns the underlying COM type.")]
		public string[] CWFTodoPersons
		{
			get
			{
				return Utils.ConvertObjectStringsToArray(TheDocument.CWFTodoPersons);
			}
		}

		public void CalculateFileType()
		{
			TheDocument.CalculateFileType();
		}

		/// <summary>
		/// Calls a remote ECMSpace, typically with the intention to get data from it.
		/// </summary>
		/// <param name="url">The address of the extranet.</param>
		/// <param name="username">The username with which to call the remote ECMSpace, e.g. "SYSTEM"</param>
		/// <param name="password">The password.</param>
		/// <param name="remoteVault">The source vault.</param>
		/// <param name="expression">The expression to evaluate, e.g. this.Properties["Location"]</param>
		/// <returns>The expression evaluation result</returns>
		[SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallUriOverloads", Justification="Uri is concatenated parameter is optional.")]
		public object CallRemote(string url, string username, string password, string remoteVault, string expression)
		{
			// All three public overloads meet in doCallRemote. This one passes null for args,
			// which becomes Missing.Value there.
			return doCallRemote(url, username, password, remoteVault, expression, null);
		}

		/// <summary>
		/// Calls a remote ECMSpace, typically with the intention to get data from it.
		/// </summary>
		/// <param name="url">The address of the extranet.</param>
		/// <param name="username">The username with which to call the remote ECMSpace, e.g. "SYSTEM"</param>
		/// <param name="password">The password.</param>
		/// <param name="remoteVault">The source vault.</param>
		/// <param name="expression">The expression to evaluate, e.g. this.MasterDocument</param>
		/// <param name="arg">An argument that may be referenced on the called expression, e.g. ReleaseFunction.Properties["Media"]</param>
		/// <returns>The expression evaluation result</returns>
		[SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallUriOverloads", Justification="Uri is concatenated parameter is optional.")]
		public object CallRemote(string url, string username, string password, string remoteVault, string expression, object arg)
		{
			// This overload passes a single argument as an object, while the next passes an array.
			// A call with a literal null resolves to the array overload, and both end in
			// doCallRemote.
			return doCallRemote(url, username, password, remoteVault, expression, arg);
		}

		/// <summary>
		/// Calls a remote ECMSpace, typically with the intention to get data from it.
		/// </summary>
		/// <remarks>
		/// For each combination of url, remoteVault, username and password, your account must already exist within the remote ECMSpace.
		/// </remarks>
		/// <param name="url">The address of the extranet.</param>
		/// <param name="username">The username with which to call the remote ECMSpace, e.g. "SYSTEM"</param>
		/// <param name="password">The password.</param>
		/// <param name="remoteVault">The source vault.</param>
		/// <param name="expression">The expression to evaluate, e.g. me</param>
		/// <param name="args">One or more arguments that may be referenced on the called expression, e.g. {me.Owner.Properties["CIClient"], me.PartOf.Properties["OrdID"]}</param>
		/// <returns>The expression evaluation result</returns>
		[SuppressMessage("Microsoft.Design", "CA1057:StringUriOverloadsCallUriOverloads", Justification="Uri is concatenated parameter is optional.")]
		public object CallRemote(string url, string username, string password, string remoteVault, string expression, object[] args)
		{
			return doCallRemote(url, username, password, remoteVault, expression, args);
		}

		object doCallRemote(string url, string username, string password, string remoteVault, string expression, object args)
		{
			Object missing = Missing.Value;
			// A null args becomes Missing.Value so the native call sees the argument as omitted.
			// Any other value, single object or array, goes through unchanged.
			object argument = args ?? missing;
			// Flags are computed from args, not from argument, so GetCallRemoteFlags sees the
			// original value, null included, rather than Missing.Value.
			AS_CALLREMOTE_FLAGSS flags = BCXServer.GetCallRemoteFlags(args);
			// The argument goes by ref and the flags as an int, the forms the native CallRemote
			// takes.
			return TheDocument.CallRemote(url, username, password, remoteVault, expression, ref argument, (int)flags);
		}

		public void ChangeDocumentType(string name)
		{
			// Boxed into an object so it can be passed by ref.
			object nameObject = name;
			TheDocument.ChangeDocumentType(ref nameObject);
		}

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "It is the correct native type.")]
		public void ChangeManager(string managerUserName)
		{
			TheDocument.ChangeManager(managerUserName);
		}

		public void ChangeTodoPerson(string todoUserName, string comment)
		{
			TheDocument.ChangeTodoPerson(todoUserName, comment);
		}

		public void ChangeWorkflowState(SDocumentWorkflowFlags state, string comment, string todoUserName)
		{
			// The enum is cast to int, the form the native method takes.
			TheDocument.ChangeWorkflowState((int)state, comment, todoUserName);
		}

		public void ClearRedlines()
		{
			TheDocument.ClearRedlines();
		}

		public void ConfirmMerged()
		{
			TheDocument.ConfirmMerged();
		}

		public void ConfirmSuperseded()
		{
			TheDocument.ConfirmSuperseded();
		}

		public DateTime Created
		{
			get
			{
				return TheDocument.Created;
			}
		}

		public BCSUser CreatedBy
		{
			get
			{
				return Metadata.GetWrapper<BCSUser>(TheDocument.CreatedBy);
			}
		}

		public BCSDocumentType DocumentType
		{
			get
			{
				var nativeDocType = TheDocument.DocumentType;
				// The assertion only runs in debug builds; in release a null native type reaches
				// GetWrapper unchecked.
				Debug.Assert(nativeDocType != null);
				return Metadata.GetWrapper<BCSDocumentType>(nativeDocType);
			}
		}

		public void ExecTransition(string transitionName)
		{
			// The shorter overloads pass null, which the full overload turns into Missing.Value.
			ExecTransition(transitionName, null, null);
		}

		public void ExecTransition(string transitionName, string comment)
		{
			ExecTransition(transitionName, comment, null);
		}

		public void ExecTransition(string transitionName, string comment, IEnumerable<string> todoUserNames)
		{
			Object missing = Missing.Value;
			// The transition name is boxed as given with no Missing substitution, so a null name
			// reaches the native call as null.
			object nameObject = transitionName;
			object commentArg = comment ?? missing;
			// A non-null sequence is converted by Utils.ConvertCollectionToArray; a null one
			// becomes Missing.Value. Example: ExecTransition("Approve", null, new[] {"a", "b"})
			// sends the name, Missing for the comment, and the converted two-name array.
			object todoObject = todoUserNames != null ? Utils.ConvertCollectionToArray(todoUserNames) : missing;

			TheDocument.ExecTransition(ref nameObject, ref commentArg, ref todoObject);
		}

		public string FileName
		{
			get
			{
				return TheDocument.FileName;
			}
			set
			{
				TheDocument.FileName = value;
			}
		}

		public string FileType
		{
			get
			{
				return TheDocument.FileType;
			}
		}

		/// <summary>
		/// Get the result of the workflow transition on this document.
		/// This member returns the result of the workflow transition on document regardless of whether document is already under workflow.
		/// </summary>
		/// <param name="transition">The transition on document.</param>
		/// <returns>The result of the transition on document.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public SWorkflowTransitionResult GetExpectedTransitionResult(BCSWorkflowTransition transition)
		{
			// Throws ArgumentNullException before the next line dereferences
			// transition.TheWorkflowTransition.
			if (transition == null)
				throw new ArgumentNullException("transition");

			// The native int result is cast to SWorkflowTransitionResult with no range check;
			// ImportType and WorkFlowState below do the same.
			return (SWorkflowTransitionResult)TheDocument.GetExpectedTransitionResult(transition.TheWorkflowTransition);
		}

		public string GlobalID
		{
			get
			{
				return TheDocument.GlobalID;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1721:PropertyNamesShouldNotMatchGetMethods", MessageId = "HasIncomingReferences", Justification = "It is the correct semantic meaning.")]
		public bool HasIncomingReferences
		{
			get
			{
				return TheDocument.HasIncomingReferences;
			}
		}

		public bool HasOutgoingReferences
		{
			get
			{
				return TheDocument.HasOutgoingReferences;
			}
		}

		public bool HasRedlines
		{
			get
			{
				return TheDocument.HasRedlines;
			}
		}

		public string ID
		{
			get
			{
				return TheDocument.ID;
			}
		}

		public SImportFlags ImportType
		{
			get
			{
				return (SImportFlags)TheDocument.ImportType;
			}
		}

		public bool IsInCurrentWA
		{
			get
			{
				return TheDocument.IsInCurrentWA;
			}
		}

		public bool IsUnderRevision
		{
			get
			{
				return TheDocument.IsUnderRevision;
			}
		}

		public void LockLWS()
		{
			TheDocument.LockLWS();
		}

		public void LockMasterDocument()
		{
			TheDocument.LockMasterDocument();
		}

		public void Log(string message)
		{
			TheDocument.Log(message);
		}

		public BCSDocument MasterDocument
		{
			get
			{
				var nativeDoc = TheDocument.MasterDocument;

				if (nativeDoc == null)
					return null;

				return Metadata.GetWrapper<BCSDocument>(nativeDoc);
			}
		}

		public void Migrate(string workflowName)
		{
			// The full overload maps a null state and comment to Missing.Value; the workflow name
			// is always passed as given.
			Migrate(workflowName, null, null);
		}

		public void Migrate(string workflowName, string stateName)
		{
			Migrate(workflowName, stateName, null);
		}

		public void Migrate(string workflowName, string stateName, string comment)
		{
			Object missing = Missing.Value;
			object stateArg = stateName ?? missing;
			object commentArg = comment ?? missing;

			TheDocument.Migrate(workflowName, ref stateArg, ref commentArg);
		}

		public DateTime Modified
		{
			get
			{
				return TheDocument.Modified;
			}
		}

		public BCSUser ModifiedBy
		{
			get
			{
				return Metadata.GetWrapper<BCSUser>(TheDocument.ModifiedBy);
			}
		}

		public void MoveTo(BCSFolder destFolder)
		{
			// default(SMoveMode) is the enum's zero value.
			MoveTo(destFolder, default(SMoveMode));
		}

		public void MoveTo(BCSFolder destFolder, SMoveMode mode)
		{
			// A null destination is passed as null. Otherwise the destination's IASFolder3 view is
			// cast back to IASFolder, the type the native MoveTo takes.
			TheDocument.MoveTo((IASFolder)(destFolder == null ? null : destFolder.TheFolder3), (int)mode);
		}

		public BCSFolder ParentFolder
		{
			get
			{
				return Metadata.GetWrapper<BCSFolder>(TheDocument.ParentFolder);
			}
		}

		public BCSProject ParentProject
		{
			get
			{
				var nativeFolder = TheDocument.ParentProject;

				if (nativeFolder == null)
					return null;

				return Metadata.GetWrapper<BCSProject>(nativeFolder);
			}
		}

		public string Path
		{
			get
			{
				return TheDocument.Path;
			}
		}

		public void ReassignManagers(IEnumerable<string> managerUserNames)
		{
			ReassignManagers(managerUserNames, null);
		}

		public void ReassignManagers(IEnumerable<string> managerUserNames, string comment)
		{
			Object missing = Missing.Value;
			// Unlike ExecTransition, there is no null-to-Missing branch for the name list. It
			// always goes through ConvertCollectionToArray with the extra true argument.
			object namesObject = Utils.ConvertCollectionToArray(managerUserNames, true);
			object commentArg = comment ?? missing;

			TheDocument.ReassignManagers(ref namesObject, ref commentArg);
		}

		public void ReassignToDoPersons(IEnumerable<string> todoUserNames)
		{
			ReassignToDoPersons(todoUserNames, null);
		}

		public void ReassignToDoPersons(IEnumerable<string> todoUserNames, string comment)
		{
			Object missing = Missing.Value;
			// Same conversion as ReassignManagers, including the true argument; only the comment
			// can become Missing.Value.
			object namesObject = Utils.ConvertCollectionToArray(todoUserNames, true);
			object commentArg = comment ?? missing;

			TheDocument.ReassignToDoPersons(ref namesObject, ref commentArg);
		}

		public void ReleaseChange()
		{
			TheDocument.ReleaseChange("");
		}

		public void Reroute(string stateName)
		{
			Reroute(stateName, null, null);
		}

		public void Reroute(string stateName, string comment)
		{
			Reroute(stateName, comment, null);
		}

		public void Reroute(string stateName, string comment, IEnumerable<string> todoUserNames)
		{
			Object missing = Missing.Value;
			object nameObject = stateName;
			object commentArg = comment ?? missing;
			// Same substitution as ExecTransition: the state name is boxed as given, while the
			// comment and to-do list fall back to Missing.Value when null.
			object todoObject = todoUserNames != null ? Utils.ConvertCollectionToArray(todoUserNames) : missing;

			TheDocument.Reroute(ref nameObject, ref commentArg, ref todoObject);
		}

		public string Revision
		{
			get
			{
				return TheDocument.Revision;
			}
			set
			{
				TheDocument.Revision = value;
			}
		}

		public void RevokeChange()
		{
			TheDocument.RevokeChange();
		}

		public void RevokeWorkflow()
		{
			TheDocument.RevokeWorkflow();
		}

		public string ShareID
		{
			get
			{
				return TheDocument.ShareID;
			}
		}

		public int Size
		{
			get
			{
				return TheDocument.Size;
			}
		}

		public void StartChange()
		{
			TheDocument.StartChange("");
		}

		public void StartWorkFlow(string workflowName)
		{
			// Each shorter overload fills the remaining slots with null, which the full overload
			// maps to Missing.Value.
			StartWorkFlow(workflowName, null, null, null, null);
		}

		public void StartWorkFlow(string workflowName, string transitionName)
		{
			StartWorkFlow(workflowName, transitionName, null, null, null);
		}

		public void StartWorkFlow(string workflowName, string transitionName, string comment)
		{
			StartWorkFlow(workflowName, transitionName, comment, null, null);
		}

		public void StartWorkFlow(string workflowName, string transitionName, string comment, IEnumerable<string> todoUserNames, IEnumerable<string> managerUserNames)
		{
			Object missing = Missing.Value;
			// Unlike ExecTransition, the transition name is optional here and becomes
			// Missing.Value when null. workflowName is passed as a plain string and never
			// substituted.
			object transitionObject = transitionName ?? missing;
			object commentArg = comment ?? missing;
			object todoObject = todoUserNames != null ? Utils.ConvertCollectionToArray(todoUserNames) : missing;
			object managerObject = managerUserNames != null ? Utils.ConvertCollectionToArray(managerUserNames) : missing;

			TheDocument.StartWorkFlow(workflowName, ref transitionObject, ref commentArg, ref todoObject, ref managerObject);
		}

		public string StatusText
		{
			get
			{
				return TheDocument.StatusText;
			}
			set
			{
				TheDocument.StatusText = value;
			}
		}

		public BCSUser UnderRevisionBy
		{
			get
			{
				return Metadata.GetWrapper<BCSUser>(TheDocument.UnderRevisionBy);
			}
		}

		public void UnlockLWS()
		{
			TheDocument.UnlockLWS();
		}

		public void UnlockMasterDocument()
		{
			TheDocument.UnlockMasterDocument();
		}

		public string VersionID
		{
			get
			{
				return TheDocument.VersionID;
			}
		}

		public string WorkFlowAction
		{
			get
			{
				return TheDocument.WorkFlowAction;
			}
		}

		public BCSUser WorkFlowManager
		{
			get
			{
				return Metadata.GetWrapper<BCSUser>(TheDocument.WorkFlowManager);
			}
		}

		public SDocumentWorkflowFlags WorkFlowState
		{
			get
			{
				return (SDocumentWorkflowFlags)TheDocument.WorkFlowState;
			}
		}

		public BCSUser WorkFlowTodoPerson
		{
			get
			{
				return Metadata.GetWrapper<BCSUser>(TheDocument.WorkFlowTodoPerson);
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[Obsolete("This property is deprecated. Use the \"Properties\" property.", true)]
		public object Property
		{
			// Obsolete with error set blocks compile-time use; late-bound access throws
			// NotSupportedException.
			get { throw new System.NotSupportedException(); }
			set { throw new System.NotSupportedException(); }
		}

		public bool CanEditProperty(string name)
		{
			return TheDocument.get_CanEditProperty(name);
		}

		public bool IsUniqueValue(string propertyDefFullName, object value)
		{
			// value is passed by ref to the native getter.
			return TheDocument.get_IsUniqueValue(propertyDefFullName, ref value);
		}

		public void ApplyPropertyValues()
		{
			TheDocument.ApplyPropertyValues();
		}

		public void ResetPropertyValues()
		{
			TheDocument.ResetPropertyValues();
		}

		public DocumentPropertyCollection Properties
		{
			get;
			private set;
		}

		/// <summary>
		/// The indexer forwards to get_Property and set_Property on the owner's TheDocument. Each
		/// access therefore checks the owner's disposal and reaches the native document, with no
		/// local caching.
		/// </summary>
		public sealed class DocumentPropertyCollection
		{
			readonly BCSDocument _document;

			internal DocumentPropertyCollection(BCSDocument document)
			{
				if (document == null)
					throw new System.ArgumentNullException("document");

				_document = document;
			}

			public object this[string name]
			{
				get
				{
					return _document.TheDocument.get_Property(name);
				}
				set
				{
					_document.TheDocument.set_Property(name, ref value);
				}
			}
		}
	}
}
