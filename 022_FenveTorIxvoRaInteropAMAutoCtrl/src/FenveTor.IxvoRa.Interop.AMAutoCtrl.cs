/*
 * Connects managed code to a family of COM controls (combo box, currency edit, date-time picker,
 * rich-text memo) and routes their outgoing event calls to .NET delegates. The event provider
 * keeps a weak reference to the COM object's connection-point container. On the first subscription
 * it looks up one connection point; for each handler it then creates a sink helper, advises it and
 * records the cookie it gets back. The COM object calls the sink helper's methods, which forward
 * to the one delegate that helper holds. Removing the last subscription unadvises and releases the
 * connection point, so a later subscription repeats the lookup.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using FenveTor.IxvoRa.Interop.AMAutoCtrl;
using mshtml;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
	/// <summary>
	/// Receives the event calls from the COM connection point. One instance is created per
	/// subscription, and the provider sets just one of its five delegate fields, so calls for the
	/// other four events find a null field and do nothing.
	/// </summary>
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IAMTeldavioAutoControlsEvents_SinkHelper : _IAMTeldavioAutoControlsEvents
	{
		public _IAMTeldavioAutoControlsEvents_OnChangeEventHandler m_OnChangeDelegate;

		public _IAMTeldavioAutoControlsEvents_OnFocusEventHandler m_OnFocusDelegate;

		public _IAMTeldavioAutoControlsEvents_OnDropDownEventHandler m_OnDropDownDelegate;

		public _IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler m_OnChangeExtentsDelegate;

		public _IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler m_OnChangeWithIDDelegate;

		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise for this helper. The provider passes it back
		/// to Unadvise when the matching handler is removed; it stays zero until Advise has
		/// returned.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// Returns the handler's result when one is attached. With no handler it returns
		/// default(bool), which is false, to the COM caller.
		/// </summary>
		public bool OnChange()
		{
			if (m_OnChangeDelegate != null)
			{
				return m_OnChangeDelegate();
			}
			return default(bool);
		}

		public void OnFocus()
		{
			if (m_OnFocusDelegate != null)
			{
				m_OnFocusDelegate();
			}
		}

		public void OnDropDown()
		{
			if (m_OnDropDownDelegate != null)
			{
				m_OnDropDownDelegate();
			}
		}

		/// <summary>
		/// Passes the four integers through unchanged to the attached handler, if there is one; no
		/// range checks are made here.
		/// </summary>
		public void OnChangeExtents(int x, int y, int cx, int cy)
		{
			if (m_OnChangeExtentsDelegate != null)
			{
				m_OnChangeExtentsDelegate(x, y, cx, cy);
			}
		}

		/// <summary>
		/// The string is forwarded exactly as received, including null, to the attached handler.
		/// </summary>
		public void OnChangeWithID(string bstrUniqueID)
		{
			if (m_OnChangeWithIDDelegate != null)
			{
				m_OnChangeWithIDDelegate(bstrUniqueID);
			}
		}

		/// <summary>
		/// Every field starts cleared. The provider fills in the cookie and one delegate only after
		/// Advise has succeeded.
		/// </summary>
		internal _IAMTeldavioAutoControlsEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnChangeDelegate = null;
			m_OnFocusDelegate = null;
			m_OnDropDownDelegate = null;
			m_OnChangeExtentsDelegate = null;
			m_OnChangeWithIDDelegate = null;
		}
	}
	internal sealed partial class _IAMTeldavioAutoControlsEvents_EventProvider : _IAMTeldavioAutoControlsEvents_Event, IDisposable
	{
		/// <summary>
		/// A weak reference, so the provider does not by itself keep the COM object alive. Init
		/// reads Target and casts it to IConnectionPointContainer.
		/// </summary>
		private WeakReference m_wkConnectionPointContainer;

		/// <summary>
		/// Every sink helper currently advised, in subscription order. Null before the first
		/// subscription and again after the last removal, which is why the remove methods test it
		/// for null first.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means no connection point is held. Each add method uses this test to decide whether
		/// Init must run.
		/// </summary>
		private IConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Looks up the connection point for the events interface identified by the sixteen-byte
		/// GUID below and starts a new, empty helper list. It is called from the add methods while
		/// they hold the provider's lock.
		/// </summary>
		private void Init()
		{
			IConnectionPoint connectionPoint = null;
			Guid riid = new Guid(new byte[16]
			{
				57,
				220,
				193,
				229,
				194,
				19,
				44,
				65,
				189,
				56,
				108,
				120,
				236,
				185,
				217,
				223
			});
			((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref riid, out connectionPoint);
			// Assigned only after the lookup returns. If FindConnectionPoint throws, the field
			// stays null and the next add tries the lookup again.
			m_ConnectionPoint = connectionPoint;
			m_aEventSinkHelpers = new ArrayList();
		}

		/// <summary>
		/// Subscribes one handler: makes sure the connection point exists, advises a fresh sink
		/// helper, then records the cookie and the handler on it. Adding the same handler twice
		/// creates two helpers with two cookies, that is, two separate connections.
		/// </summary>
		public void add_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = new _IAMTeldavioAutoControlsEvents_SinkHelper();
				int pdwCookie = 0;
				// Advise runs before the handler is stored and before the helper joins the list,
				// so if it throws, nothing is recorded and the list is unchanged.
				m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
				sinkHelper.m_dwCookie = pdwCookie;
				sinkHelper.m_OnChangeDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Finds the first helper whose OnChange delegate equals handler, takes it out of the list
		/// and unadvises its cookie. Only one helper is removed per call, so a handler added twice
		/// needs two removals. An unknown handler, or a call before any add, does nothing.
		/// </summary>
		public void remove_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// count is read before any removal. The loop stops at the first match, so the
					// list shrinking by RemoveAt never throws the index off.
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					if (0 < count)
					{
						while (true)
						{
							_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = (_IAMTeldavioAutoControlsEvents_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_OnChangeDelegate != null && sinkHelper.m_OnChangeDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								// count holds the size before RemoveAt, so count <= 1 means the
								// list is now empty. Example: with three helpers and a match at
								// index 1, count is 3 and the connection point is kept. With one
								// helper, it is released and both fields are nulled, so the next
								// add runs Init again.
								if (count <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same steps as add_OnChange, but the handler goes into the helper's OnFocus field.
		/// </summary>
		public void add_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = new _IAMTeldavioAutoControlsEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
				sinkHelper.m_dwCookie = pdwCookie;
				sinkHelper.m_OnFocusDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Same search and teardown as remove_OnChange, matched on the OnFocus field only. A helper
		/// subscribed for another event never matches, even if its delegate is equal.
		/// </summary>
		public void remove_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					if (0 < count)
					{
						while (true)
						{
							_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = (_IAMTeldavioAutoControlsEvents_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_OnFocusDelegate != null && sinkHelper.m_OnFocusDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same steps as add_OnChange, storing the handler in the OnDropDown field.
		/// </summary>
		public void add_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = new _IAMTeldavioAutoControlsEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
				sinkHelper.m_dwCookie = pdwCookie;
				sinkHelper.m_OnDropDownDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Same search and teardown as remove_OnChange, comparing only the OnDropDown field.
		/// </summary>
		public void remove_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					if (0 < count)
					{
						while (true)
						{
							_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = (_IAMTeldavioAutoControlsEvents_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_OnDropDownDelegate != null && sinkHelper.m_OnDropDownDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same steps as add_OnChange, storing the handler in the OnChangeExtents field.
		/// </summary>
		public void add_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = new _IAMTeldavioAutoControlsEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
				sinkHelper.m_dwCookie = pdwCookie;
				sinkHelper.m_OnChangeExtentsDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Same search and teardown as remove_OnChange, comparing only the OnChangeExtents field.
		/// </summary>
		public void remove_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					if (0 < count)
					{
						while (true)
						{
							_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = (_IAMTeldavioAutoControlsEvents_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_OnChangeExtentsDelegate != null && sinkHelper.m_OnChangeExtentsDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Same steps as add_OnChange, storing the handler in the OnChangeWithID field.
		/// </summary>
		public void add_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = new _IAMTeldavioAutoControlsEvents_SinkHelper();
				int pdwCookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
				sinkHelper.m_dwCookie = pdwCookie;
				sinkHelper.m_OnChangeWithIDDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Same search and teardown as remove_OnChange, comparing only the OnChangeWithID field.
		/// </summary>
		public void remove_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler)
		{
			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					int count = m_aEventSinkHelpers.Count;
					int index = 0;
					if (0 < count)
					{
						while (true)
						{
							_IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = (_IAMTeldavioAutoControlsEvents_SinkHelper)m_aEventSinkHelpers[index];
							if (sinkHelper.m_OnChangeWithIDDelegate != null && sinkHelper.m_OnChangeWithIDDelegate.Equals(handler))
							{
								m_aEventSinkHelpers.RemoveAt(index);
								m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
								if (count <= 1)
								{
									Marshal.ReleaseComObject(m_ConnectionPoint);
									m_ConnectionPoint = null;
									m_aEventSinkHelpers = null;
								}
								break;
							}
							index++;
							if (index >= count)
							{
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Casts pContainer to IConnectionPointContainer at once, so an object lacking that
		/// interface fails here with InvalidCastException rather than at the first subscription. No
		/// connection point is looked up yet; that waits for the first add.
		/// </summary>
		public _IAMTeldavioAutoControlsEvents_EventProvider(object pContainer)
		{
			m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)pContainer, false);
		}

		/// <summary>
		/// Runs the finalizer path on demand, then GC.SuppressFinalize keeps the garbage collector
		/// from running it again for this instance.
		/// </summary>
		public void Dispose()
		{
			typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(this, null); // C# cannot call Finalize() directly (CS0245)
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Numbering starts at 1, so the four members are 1 through 4 in declaration order and zero
	/// names no style.
	/// </summary>
	public enum AMCOMBOXSTYLES
	{
		AM_CBS_SIMPLE = 1,
		AM_CBS_DROPDOWN,
		AM_CBS_DROPDOWNLIST,
		AM_CBS_MULTIDROPLIST
	}
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("108BB0B0-6B51-46DF-B2C2-3D90B41B1C4D")]
	[ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMAutoCtrl._IAMTeldavioAutoControlsEvents\0\0")]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class AMComboBoxClass : IAMComboBox, AMComboBox, _IAMTeldavioAutoControlsEvents_Event
	{
		/// <summary>
		/// Extern members have no managed body; calls are passed to the underlying COM object.
		/// DispId records the dispatch identifier the component assigns to each member.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern int GetCount();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern int GetCurSel();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern int SetCurSel([In] int lSel);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		public virtual extern int GetLocale();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern int SetLocale([In] int lLCID);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetTopIndex();

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int SetTopIndex([In] int lIndex);

		[DispId(9)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetHorizontalExtent();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(10)]
		public virtual extern void SetHorizontalExtent([In] int lExt);

		[DispId(11)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetDroppedWidth();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(12)]
		public virtual extern int SetDroppedWidth([In] int lWidth);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(13)]
		public virtual extern int GetEditSel();

		[DispId(14)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool SetEditSel([In] int lStartChar, [In] int lEndChar);

		/// <summary>
		/// The BSTR filled in by the control comes back as a managed string through the out
		/// parameter, separate from the int result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(15)]
		public virtual extern int GetLBText([In] int lIndex, [MarshalAs(UnmanagedType.BStr)] out string bstrText);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(16)]
		public virtual extern int GetLBTextLen([In] int lIndex);

		[DispId(17)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int GetItemHeight([In] int lIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(18)]
		public virtual extern int SetItemHeight([In] int lIndex, [In] int lItemHeight);

		[DispId(19)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool GetExtendedUI();

		[DispId(20)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int SetExtendedUI([In] bool bExtUI);

		/// <summary>
		/// tagRECT is the rectangle struct from the mshtml namespace imported above, filled in
		/// through the out parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(21)]
		public virtual extern void GetDroppedControlRect(out tagRECT prect);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(22)]
		public virtual extern bool GetDroppedState();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(23)]
		public virtual extern int InitStorage([In] int lItems, [In] int lBytes);

		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ResetContent();

		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern bool LimitText([In] int lMaxChars);

		[DispId(26)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void ShowDropDown([In] bool bShow);

		/// <summary>
		/// Arguments marked BStr are handed to the control as BSTRs, here and in the string methods
		/// that follow.
		/// </summary>
		[DispId(27)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int AddString([In][MarshalAs(UnmanagedType.BStr)] string bstrString);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(28)]
		public virtual extern int DeleteString([In] int lIndex);

		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int InsertString([In] int lIndex, [In][MarshalAs(UnmanagedType.BStr)] string bstrString);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(30)]
		public virtual extern int Dir([In] int lAttr, [In][MarshalAs(UnmanagedType.BStr)] string bstrWildCard);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(31)]
		public virtual extern int FindString([In] int lStartAfter, [In][MarshalAs(UnmanagedType.BStr)] string bstrString);

		[DispId(32)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern int FindStringExact([In] int lStartAfter, [In][MarshalAs(UnmanagedType.BStr)] string bstrString);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(33)]
		public virtual extern int SelectString([In] int lStartAfter, [In][MarshalAs(UnmanagedType.BStr)] string bstrString);
	}
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMAutoCtrl._IAMTeldavioAutoControlsEvents\0\0")]
	[Guid("65CB4E21-877B-426E-AA39-984B2E9E6CCB")]
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class AMCurrencyEditClass : IAMCurrencyEdit, AMCurrencyEdit, _IAMTeldavioAutoControlsEvents_Event
	{
		/// <summary>
		/// DispId values apply per class, so 4 here and 4 on the combo box class name different
		/// members.
		/// </summary>
		[DispId(4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetEmpty();
	}
	/// <summary>
	/// Numbering starts at 1, so the three members are 1, 2 and 3 and zero names no style.
	/// </summary>
	public enum AMDATETIMEPKSTYLES
	{
		AM_DT_TIME = 1,
		AM_DT_DATE,
		AM_DT_DATETIME
	}
	[ComImport]
	[Guid("58C76984-DD0F-43A6-9987-F9A080F934BB")]
	[ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMAutoCtrl._IAMTeldavioAutoControlsEvents\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class AMDateTimePickerClass : IAMDateTimePicker, AMDateTimePicker, _IAMTeldavioAutoControlsEvents_Event
	{
		/// <summary>
		/// Both limits are set in a single call, passed as managed DateTime values for the interop
		/// layer to marshal.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(4)]
		public virtual extern void SetMinMax([In] DateTime dtMin, [In] DateTime dtMax);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetEmpty();
	}
	[ComSourceInterfaces("FenveTor.IxvoRa.Interop.AMAutoCtrl._IAMTeldavioAutoControlsEvents\0\0")]
	[Guid("374D5980-C32F-424A-8BBE-FDD504A75183")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public partial class AMRTFMemoClass : IAMRTFMemo, AMRTFMemo, _IAMTeldavioAutoControlsEvents_Event
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern int CalculateHeigth([In] int cx);

		/// <summary>
		/// On this class LimitText returns nothing, whereas the combo box's LimitText returns bool.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void LimitText([In] int lMaxChars);
	}
}
