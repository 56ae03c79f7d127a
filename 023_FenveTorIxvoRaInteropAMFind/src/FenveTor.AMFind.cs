/*
 * Declares managed views of native COM classes for a find dialog, a search-criteria and
 * global-search UI, and a property-filter UI, plus the event plumbing that lets .NET handlers
 * receive the find UI's OnQueryReady and OnCommand callbacks. Every class member is extern with
 * InternalCall, so no member has a managed body and the runtime's COM interop carries each call to
 * the native object. The event provider holds the connection point container only weakly and looks
 * up the connection point on the first subscription. It registers one sink helper per subscribed
 * delegate and keeps each helper's cookie so it can be unadvised later. When the last helper is
 * removed, the provider releases the connection point and returns to its uninitialized state, so a
 * later subscription starts over.
 */
namespace FenveTor.IxvoRa.Interop.AMFind
{
	using System;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Threading;
	using FenveTor.IxvoRa.Interop.AMEdm;

	[Guid("A7E8723A-C002-11D2-B579-008048FC64E6"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMFind.IAMFindUIEvents\x0\x0"), ComConversionLoss]
	public partial class AMFindClass : IAMFindUIEx, AMFind, IAMFindUIEvents_Event, IAMFindUI, IAMFindUI2, IBCSearchScope
	{
		/// <summary>
		/// Returns a BSTR; the repository and services arguments are marshaled as IDispatch, and
		/// the window handle travels as a plain int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
		/// <summary>
		/// get_Query and set_Query share DispId 0x60030000 because they are the get and put halves
		/// of one COM property whose value travels as a VARIANT (UnmanagedType.Struct).
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Query();
		/// <summary>
		/// The VARIANT is passed by ref, so the native side receives a pointer to the caller's
		/// value rather than a copy on the stack.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
		public virtual extern void set_Query([In, MarshalAs(UnmanagedType.Struct)] ref object pQuery);
		/// <summary>
		/// Explicit implementation, reachable only through an IAMFindUI reference; a caller holding
		/// the class type sees the public MakeSelection instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IAMFindUI.MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
		/// <summary>
		/// Read-only VARIANT property available only through IAMFindUI.
		/// </summary>
		extern object IAMFindUI.ChangedDocuments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		/// <summary>
		/// IAMFindUI2 repeats the MakeSelection and ChangedDocuments signatures of IAMFindUI, so
		/// each gets its own explicit implementation.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IAMFindUI2.MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
		extern object IAMFindUI2.ChangedDocuments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		/// <summary>
		/// Takes the same window, repository and services values that the OnQueryReady event later
		/// carries, minus the reason code.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void MakeQuery([In] int lWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object pRep, [In, MarshalAs(UnmanagedType.IDispatch)] object pServices);
		/// <summary>
		/// ComAliasName keeps the type-library name of the enum, so the values of AMFNDCTL_COMMANDS
		/// below are what the native side receives.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DoCommand([In, ComAliasName("FenveTor.IxvoRa.Interop.AMFind.AMFNDCTL_COMMANDS")] AMFNDCTL_COMMANDS eCommand);
	}
	/// <summary>
	/// Coclass for the criteria UI; besides the folder-search and global-search members it carries
	/// VaultList, XML save/load and property-loading methods, none with a managed body.
	/// </summary>
	[Guid("D89261A2-C8D5-11D3-9467-00E0291B82AB"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ComConversionLoss]
	public class AMFindCriteriaUIClass : IAMSearchQueryUI, AMFindCriteriaUI, IBCFolderSearchQueryUI, IAMGlobalSearch, IBCSearchScope
	{
		/// <summary>
		/// Read-write BSTR property, exposed only through IBCFolderSearchQueryUI; IAMGlobalSearch
		/// declares its own copy below.
		/// </summary>
		extern string IBCFolderSearchQueryUI.DisplayNameWildCard
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// ppSQ is in/out by ref, so the callee can hand back a different query object and callers
		/// should use the value left in ppSQ after the call; Repository may be omitted.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void UpdateFolderSearchQuery([In, Out, MarshalAs(UnmanagedType.Interface)] ref IAMFolderSearchQuery2 ppSQ, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository);
		/// <summary>
		/// Write-only: the services object can be set through this interface but not read back.
		/// </summary>
		extern object IBCFolderSearchQueryUI.Services
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}
		extern string IBCFolderSearchQueryUI.ScopeID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// DefaultWidth and DefaultHeight are read-only ints on both IBCFolderSearchQueryUI and
		/// IAMGlobalSearch.
		/// </summary>
		extern int IBCFolderSearchQueryUI.DefaultWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern int IBCFolderSearchQueryUI.DefaultHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// Takes a second argument p1 alongside the IDispatch repository.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void set_Repository([In, MarshalAs(UnmanagedType.IDispatch)] object newVal, bool p1);
		extern string IAMGlobalSearch.DisplayNameWildCard
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.BStr)]
			set;
		}
		/// <summary>
		/// IAMGlobalSearch exposes a parameterized property as a C# indexer keyed by an optional
		/// repository; get_DocumentTypeFilters below has the same parameter and return types.
		/// </summary>
		extern IAMDocumentFilter IAMGlobalSearch.this[[In, Optional, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IAMDocumentFilter get_DocumentTypeFilters([In, Optional, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository);
		/// <summary>
		/// Same optional-repository parameter as the document-type filters, but returns an
		/// IAMDocRefView.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IAMDocRefView get_ReferenceFilters([In, Optional, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository);
		/// <summary>
		/// get_VaultList and set_VaultList form a VARIANT property pair; the setter takes its value
		/// by ref.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_VaultList();
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void set_VaultList([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
		extern int IAMGlobalSearch.DefaultWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		extern int IAMGlobalSearch.DefaultHeight
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// In/out: the caller passes a variable by ref and reads the result from it after the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SaveAsXML([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pResult);
		/// <summary>
		/// In-only despite ref; the VARIANT is read by the native side and not written back.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void LoadFromXML([In, MarshalAs(UnmanagedType.Struct)] ref object pXML);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void PutAllProperties([In, MarshalAs(UnmanagedType.Struct)] ref object pData);
		/// <summary>
		/// Same VARIANT-by-ref shape as PutAllProperties.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void PutPreferredProperties([In, MarshalAs(UnmanagedType.Struct)] ref object pData);
	}
	/// <summary>
	/// Coclass for the property-filter UI, with its auto-sizing, focus and enabled state reachable
	/// only through IICAutoPropertyFiltersUI.
	/// </summary>
	[Guid("91F9387E-C34E-42CF-8541-185B270BD3D6"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ComConversionLoss]
	public class AMPropertyFiltersUIClass : IAMPropertyFiltersUI, AMPropertyFiltersUI, IICAutoPropertyFiltersUI
	{
		extern bool IICAutoPropertyFiltersUI.AutoSize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		/// <summary>
		/// LONG_PTR maps to IntPtr, so the window value is pointer-sized on both 32- and 64-bit
		/// processes.
		/// </summary>
		[ComAliasName("FenveTor.IxvoRa.Interop.AMFind.LONG_PTR")]
		extern IntPtr IICAutoPropertyFiltersUI.Window
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: ComAliasName("FenveTor.IxvoRa.Interop.AMFind.LONG_PTR")]
			get;
		}
		extern bool IICAutoPropertyFiltersUI.TabStop
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		extern bool IICAutoPropertyFiltersUI.Enabled
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			set;
		}
		/// <summary>
		/// Write-only repository setter.
		/// </summary>
		extern AMDocumentRepository IICAutoPropertyFiltersUI.Repository
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.Interface)]
			set;
		}
		/// <summary>
		/// Read-write IDispatch property for the filter set.
		/// </summary>
		extern object IICAutoPropertyFiltersUI.PropertyFilters
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}
		/// <summary>
		/// Takes both the filters and the services objects in one call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Init([In, MarshalAs(UnmanagedType.IDispatch)] object PropFilters, [In, MarshalAs(UnmanagedType.IDispatch)] object Services);
	}
	[Guid("8A2537AC-2320-4209-8712-5DDACD9D687B"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMFind.IAMFindUIEvents\x0\x0"), ComConversionLoss]
	public partial class BCFolderFindClass : IAMFindUIEx, BCFolderFind, IAMFindUIEvents_Event, IAMFindUI, IAMFindUI2, IBCSearchScope
	{
		/// <summary>
		/// Mirrors AMFindClass member for member, including the shared DispId pair for Query and
		/// the same event source interface; only the class GUID and coclass interface differ.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(0x60020000)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
		[DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object get_Query();
		[DispId(0x60030000), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void set_Query([In, MarshalAs(UnmanagedType.Struct)] ref object pQuery);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IAMFindUI.MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
		extern object IAMFindUI.ChangedDocuments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		extern string IAMFindUI2.MakeSelection([In] int hWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object lpRep, [In, MarshalAs(UnmanagedType.IDispatch)] object lpServices, [In] bool vbQuick);
		extern object IAMFindUI2.ChangedDocuments
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void MakeQuery([In] int lWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object pRep, [In, MarshalAs(UnmanagedType.IDispatch)] object pServices);
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void DoCommand([In, ComAliasName("FenveTor.IxvoRa.Interop.AMFind.AMFNDCTL_COMMANDS")] AMFNDCTL_COMMANDS eCommand);
	}
	/// <summary>
	/// The object handed to IConnectionPoint.Advise; the native side calls its IAMFindUIEvents
	/// methods, and each call is forwarded to whichever delegate this helper holds.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
	public sealed class IAMFindUIEvents_SinkHelper : IAMFindUIEvents
	{
		/// <summary>
		/// Each helper is created by exactly one add accessor, which fills exactly one of these two
		/// delegate fields.
		/// </summary>
		public IAMFindUIEvents_OnQueryReadyEventHandler m_OnQueryReadyDelegate;
		public IAMFindUIEvents_OnCommandEventHandler m_OnCommandDelegate;
		/// <summary>
		/// Cookie returned by Advise, needed later to Unadvise this helper.
		/// </summary>
		public int m_dwCookie;
		/// <summary>
		/// Does nothing when the delegate is null, so a helper created for OnCommand ignores
		/// OnQueryReady calls.
		/// </summary>
		public void OnQueryReady(int lWnd, object pRep, object pServices, int eReason)
		{
			if (this.m_OnQueryReadyDelegate != null)
			{
				this.m_OnQueryReadyDelegate(lWnd, pRep, pServices, eReason);
			}
		}
		public void OnCommand(int lWnd, AMFNDCTL_COMMANDS eCommand, string sQuery)
		{
			if (this.m_OnCommandDelegate != null)
			{
				this.m_OnCommandDelegate(lWnd, eCommand, sQuery);
			}
		}
		/// <summary>
		/// Internal, so only code in this assembly such as the event provider creates helpers.
		/// </summary>
		internal IAMFindUIEvents_SinkHelper()
		{
			this.m_dwCookie = 0;
			this.m_OnQueryReadyDelegate = null;
			this.m_OnCommandDelegate = null;
		}
	}
	internal sealed partial class IAMFindUIEvents_EventProvider : IAMFindUIEvents_Event, IDisposable
	{
		/// <summary>
		/// Weak, so subscribing handlers does not by itself keep the COM object alive.
		/// </summary>
		private WeakReference m_wkConnectionPointContainer;
		/// <summary>
		/// Null until Init runs and again after the last helper is removed.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// Null means "not initialized"; both add accessors test it to decide whether to call Init.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Resolves the event connection point from the container. If the container has already
		/// been collected, Target is null and the cast call throws a NullReferenceException.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
			// The IID passed to FindConnectionPoint is built from these sixteen bytes.
			Guid empty = new Guid(new byte[] { 0xe9, 0xe5, 200, 0x8f, 0xce, 0x70, 0x1f, 0x40, 0x91, 0xe5, 3, 0xcf, 0xde, 0x7d, 0x4b, 0x85 });
			((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) this.m_wkConnectionPointContainer.Target).FindConnectionPoint(ref empty, out connectionPoint);
			this.m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint) connectionPoint;
			// A new list each time, so helpers from a previous connection are never reused.
			this.m_aEventSinkHelpers = new ArrayList();
		}

		public event IAMFindUIEvents_OnQueryReadyEventHandler OnQueryReady
		{
			add
			{
				// Monitor.Enter with ref lockTaken sets the flag only once the lock is held, so
				// the finally block exits only a lock that was actually taken.
				bool lockTaken = false;
				try
				{
					Monitor.Enter(this, ref lockTaken);
					// Lazy setup: the first subscription performs the connection point lookup.
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					IAMFindUIEvents_SinkHelper helper = new IAMFindUIEvents_SinkHelper();
					int dwCookie = 0;
					// Advise runs before the helper is stored, so if it throws, the list is left
					// unchanged.
					this.m_ConnectionPoint.Advise(helper, out dwCookie);
					helper.m_dwCookie = dwCookie;
					// Only the OnQueryReady slot is filled; the helper's OnCommand stays a no-op.
					helper.m_OnQueryReadyDelegate = value;
					this.m_aEventSinkHelpers.Add(helper);
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(this);
					}
				}
			}
			remove
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(this, ref lockTaken);
					// A null list means nothing is subscribed, so the remove is silently ignored.
					if (this.m_aEventSinkHelpers != null)
					{
						// count is the last index, not the size: with three helpers it is 2 and
						// the loop visits 0, 1 and 2; it is 0 only when the list held exactly one
						// helper.
						int count = this.m_aEventSinkHelpers.Count - 1;
						for (int i = 0; i <= count; i++)
						{
							IAMFindUIEvents_SinkHelper helper = (IAMFindUIEvents_SinkHelper) this.m_aEventSinkHelpers[i];
							// Delegate Equals compares target and method, and the break removes
							// just the first match, so a handler added twice needs two removes.
							if ((helper.m_OnQueryReadyDelegate != null) && helper.m_OnQueryReadyDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								// Unadvise uses the cookie saved at add time, so the native side
								// stops calling this helper.
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count == 0)
								{
									// Releasing and nulling both fields returns the provider to
									// its initial state, so the next add runs Init again.
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
						}
					}
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(this);
					}
				}
			}
		}

		/// <summary>
		/// Shares the helper list and connection point with OnQueryReady, so the teardown on the
		/// last removal counts helpers from both events.
		/// </summary>
		public event IAMFindUIEvents_OnCommandEventHandler OnCommand
		{
			add
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(this, ref lockTaken);
					if (this.m_ConnectionPoint == null)
					{
						this.Init();
					}
					IAMFindUIEvents_SinkHelper helper = new IAMFindUIEvents_SinkHelper();
					int dwCookie = 0;
					this.m_ConnectionPoint.Advise(helper, out dwCookie);
					helper.m_dwCookie = dwCookie;
					helper.m_OnCommandDelegate = value;
					this.m_aEventSinkHelpers.Add(helper);
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(this);
					}
				}
			}
			remove
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(this, ref lockTaken);
					if (this.m_aEventSinkHelpers != null)
					{
						int count = this.m_aEventSinkHelpers.Count - 1;
						for (int i = 0; i <= count; i++)
						{
							IAMFindUIEvents_SinkHelper helper = (IAMFindUIEvents_SinkHelper) this.m_aEventSinkHelpers[i];
							// Only helpers created by the OnCommand add accessor have this
							// delegate set.
							if ((helper.m_OnCommandDelegate != null) && helper.m_OnCommandDelegate.Equals(value))
							{
								this.m_aEventSinkHelpers.RemoveAt(i);
								this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
								if (count == 0)
								{
									Marshal.ReleaseComObject(this.m_ConnectionPoint);
									this.m_ConnectionPoint = null;
									this.m_aEventSinkHelpers = null;
								}
								break;
							}
						}
					}
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(this);
					}
				}
			}
		}

		/// <summary>
		/// Stores only a weak reference; no COM call happens until the first handler is added.
		/// </summary>
		public IAMFindUIEvents_EventProvider(object connectionPointContainer)
		{
			this.m_wkConnectionPointContainer = new WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) connectionPointContainer, false);
		}

		/// <summary>
		/// Runs the finalizer inherited from object through reflection, then tells the GC not to
		/// finalize this instance again.
		/// </summary>
		public void Dispose()
		{
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null); // C# cannot call Finalize() directly (CS0245)
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Codes passed to DoCommand and received by OnCommand as eCommand.
	/// </summary>
	public enum AMFNDCTL_COMMANDS
	{
		AMFNDCTL_CMD_CLOSE = 0,
		AMFNDCTL_CMD_FIND = 1,
		AMFNDCTL_CMD_STOP = 2,
		AMFNDCTL_CMD_SAVE = 3,
		AMFNDCTL_CMD_NEWSEARCH = 4,
		AMFNDCTL_CMD_GOTO = 5,
		AMFNDCTL_CMD_MORE = 6,
		AMFNDCTL_CMD_SEARCH_FINISHED = 7
	}
	/// <summary>
	/// Dispatch IDs of the two event methods: 1 for OnQueryReady and 2 for OnCommand, matching the
	/// sink helper's two callbacks.
	/// </summary>
	public enum AMFNDCTL_EVENTDISPIDS
	{
		AMFNDCTL_EDID_ONQUERYREADY = 1,
		AMFNDCTL_EDID_ONCOMMAND = 2
	}
}
