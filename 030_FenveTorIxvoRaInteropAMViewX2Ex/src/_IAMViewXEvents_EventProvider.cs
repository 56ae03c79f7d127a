namespace FenveTor.IxvoRa.Interop.AMViewX2Ex
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
internal sealed partial class _IAMViewXEvents_EventProvider : _IAMViewXEvents_Event, IDisposable
{
	#region IConnectionPoint Helper
	/// <summary>
	/// Held weakly so that subscribing to events does not keep the control alive. If the control
	/// has been collected, Target is null and Init throws on the cast's result.
	/// </summary>
	private System.WeakReference m_wkConnectionPointContainer;
	/// <summary>
	/// One sink per subscription, across all event kinds. An entry's cookie is valid only for the
	/// connection point in m_ConnectionPoint.
	/// </summary>
	private ArrayList m_aEventSinkHelpers;
	/// <summary>
	/// Null until the first add and again after the last remove. It is non-null exactly when
	/// m_aEventSinkHelpers is non-null.
	/// </summary>
	private IConnectionPoint m_ConnectionPoint;
	#endregion

	#region Initialization/Termination
	/// <summary>
	/// Looks up the connection point for the control's event interface and starts an empty sink
	/// list. The caller must hold the lock, and both fields must be null when it is called, or an
	/// existing connection point and its sinks would be overwritten.
	/// </summary>
	private void Init()
	{
		IConnectionPoint pCP = null;
		// This GUID is the interface ID of the event interface the sinks implement.
		// FindConnectionPoint is looked up by this exact value.
		Guid eventsGuid = new Guid(new byte[]{
147, 
231, 
159, 
27, 
85, 
99, 
210, 
17, 
174, 
141, 
0, 
128, 
72, 
236, 
62, 
117});
		((IConnectionPointContainer)m_wkConnectionPointContainer.Target).FindConnectionPoint(ref eventsGuid, out pCP);
		// Any failure in FindConnectionPoint surfaces as an exception before this point, so the
		// fields stay null and the next add retries Init.
		m_ConnectionPoint = pCP;
		// A new list replaces the one set to null by the last remove, so sinks from an earlier
		// connection point never carry over.
		m_aEventSinkHelpers = new ArrayList();
	}
	#endregion

	#region _IAMViewXEvents_Event Members

	/// <summary>
	/// Each add and remove pair below follows this pattern, differing only in which delegate field
	/// of the sink is set and compared.
	/// </summary>
	public event _IAMViewXEvents_SubFileOperationEventHandler SubFileOperation
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				// The connection point is fetched lazily on the first subscription of any event
				// kind, and again after the last sink has been removed.
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				// All event kinds share this one list and one connection point. That is why every
				// accessor locks the same object.
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				// Each subscription gets its own sink and its own advise cookie, even when the
				// same delegate is added twice. The cookie is the only handle Unadvise accepts, so
				// it must be stored on the sink.
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_SubFileOperationDelegate = value;
				// The sink is added to the list only after Advise has returned. If Advise throws,
				// the list is left as it was and there is nothing to unadvise.
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		// Removal unadvises with the cookie saved at add time. When the last sink goes, the
		// connection point is also released.
		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				// The list is null before the first add and after the last remove. Removing at
				// those times, or removing a handler that was never added, does nothing.
				if (m_aEventSinkHelpers != null)
				{
					// The count is taken before RemoveAt, so it is the size before removal. With
					// one sink, count is 1: RemoveAt empties the list and the count <= 1 branch
					// releases the connection point. With three sinks, count is 3 and the
					// connection point stays.
					int count = m_aEventSinkHelpers.Count;
					// Only the first matching sink is removed. A handler added twice has two sinks
					// and two cookies, so it takes two removes to detach it fully.
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						// Sinks made for other events hold null in this field, so the null check
						// keeps them from matching. Delegate equality compares target and method,
						// so a newly created delegate for the same method on the same object still
						// matches.
						if (oSink.m_SubFileOperationDelegate != null && oSink.m_SubFileOperationDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								// With both fields null, the next add runs Init again and gets a
								// fresh connection point and list, and a remove first checks for
								// the null list.
								m_aEventSinkHelpers = null;
							}
							// Leaving the loop here is required. RemoveAt has shifted the later
							// entries down one place and count is now one too high, so going on
							// would skip an entry or index past the end.
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// HelpGenerate keeps its handler in m_HelpGenerateDelegate. Add and remove follow the
	/// SubFileOperation pattern.
	/// </summary>
	public event _IAMViewXEvents_HelpGenerateEventHandler HelpGenerate
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_HelpGenerateDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Size before removal; a value of 1 means this remove empties the list and
					// releases the connection point.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_HelpGenerateDelegate != null && oSink.m_HelpGenerateDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// DataPathChange stores its handler in m_DataPathChangeDelegate, with one advised sink per
	/// add.
	/// </summary>
	public event _IAMViewXEvents_DataPathChangeEventHandler DataPathChange
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_DataPathChangeDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so count <= 1 marks the last sink of any event kind,
					// not just of DataPathChange.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_DataPathChangeDelegate != null && oSink.m_DataPathChangeDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// FormatDetected stores its handler in m_FormatDetectedDelegate, with one sink and cookie per
	/// add.
	/// </summary>
	public event _IAMViewXEvents_FormatDetectedEventHandler FormatDetected
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_FormatDetectedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; only the first sink whose delegate equals value is
					// removed.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_FormatDetectedDelegate != null && oSink.m_FormatDetectedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// RedlineEditModeStart stores its handler in m_RedlineEditModeStartDelegate, with one sink and
	/// cookie per add.
	/// </summary>
	public event _IAMViewXEvents_RedlineEditModeStartEventHandler RedlineEditModeStart
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_RedlineEditModeStartDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; the loop must stop after one RemoveAt because this
					// count is then stale.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_RedlineEditModeStartDelegate != null && oSink.m_RedlineEditModeStartDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// RedlineEditModeStop stores its handler in m_RedlineEditModeStopDelegate, with one sink and
	/// cookie per add.
	/// </summary>
	public event _IAMViewXEvents_RedlineEditModeStopEventHandler RedlineEditModeStop
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_RedlineEditModeStopDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; when it is 1, the connection point is released and
					// both fields reset.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_RedlineEditModeStopDelegate != null && oSink.m_RedlineEditModeStopDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// FileClosed stores its handler in m_FileClosedDelegate, with one sink and cookie per add.
	/// </summary>
	public event _IAMViewXEvents_FileClosedEventHandler FileClosed
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_FileClosedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so count <= 1 means the list just became empty.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_FileClosedDelegate != null && oSink.m_FileClosedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// BeforePrint stores its handler in m_BeforePrintDelegate, with one sink and cookie per add.
	/// </summary>
	public event _IAMViewXEvents_BeforePrintEventHandler BeforePrint
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_BeforePrintDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; sinks of other events stay advised unless this was the
					// last sink.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_BeforePrintDelegate != null && oSink.m_BeforePrintDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// BeforePreview stores its handler in m_BeforePreviewDelegate, with one sink and cookie per
	/// add.
	/// </summary>
	public event _IAMViewXEvents_BeforePreviewEventHandler BeforePreview
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_BeforePreviewDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so the loop bound is wrong once RemoveAt runs, and the
					// break after it is required.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_BeforePreviewDelegate != null && oSink.m_BeforePreviewDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ThumbnailReady stores its handler in m_ThumbnailReadyDelegate, separate from
	/// ThumbnailReady2.
	/// </summary>
	public event _IAMViewXEvents_ThumbnailReadyEventHandler ThumbnailReady
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ThumbnailReadyDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; a count of 1 releases the shared connection point.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ThumbnailReadyDelegate != null && oSink.m_ThumbnailReadyDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// MetafileReady stores its handler in m_MetafileReadyDelegate, with one sink and cookie per
	/// add.
	/// </summary>
	public event _IAMViewXEvents_MetafileReadyEventHandler MetafileReady
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_MetafileReadyDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; when nothing matches, the list and connection point
					// are left untouched.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_MetafileReadyDelegate != null && oSink.m_MetafileReadyDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ClipboardReady stores its handler in m_ClipboardReadyDelegate, with one sink and cookie per
	/// add.
	/// </summary>
	public event _IAMViewXEvents_ClipboardReadyEventHandler ClipboardReady
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ClipboardReadyDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so count <= 1 marks the last sink of any event kind.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ClipboardReadyDelegate != null && oSink.m_ClipboardReadyDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ProgressChanged stores its handler in m_ProgressChangedDelegate, separate from the print,
	/// thumbnail and operation progress events.
	/// </summary>
	public event _IAMViewXEvents_ProgressChangedEventHandler ProgressChanged
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ProgressChangedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; only one matching sink is removed per call.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ProgressChangedDelegate != null && oSink.m_ProgressChangedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ClickOld stores its handler in m_ClickOldDelegate, separate from OnClick.
	/// </summary>
	public event _IAMViewXEvents_ClickOldEventHandler ClickOld
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ClickOldDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; a count of 1 releases the connection point and clears
					// both fields.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ClickOldDelegate != null && oSink.m_ClickOldDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// DblClickOld stores its handler in m_DblClickOldDelegate, separate from DblClick.
	/// </summary>
	public event _IAMViewXEvents_DblClickOldEventHandler DblClickOld
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_DblClickOldDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so the break after RemoveAt keeps the stale bound from
					// being used.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_DblClickOldDelegate != null && oSink.m_DblClickOldDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// PrintCompleted stores its handler in m_PrintCompletedDelegate, with one sink and cookie per
	/// add.
	/// </summary>
	public event _IAMViewXEvents_PrintCompletedEventHandler PrintCompleted
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_PrintCompletedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; when it is 1, this remove empties the list.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_PrintCompletedDelegate != null && oSink.m_PrintCompletedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ThumbnailReady2 stores its handler in m_ThumbnailReady2Delegate, separate from
	/// ThumbnailReady.
	/// </summary>
	public event _IAMViewXEvents_ThumbnailReady2EventHandler ThumbnailReady2
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ThumbnailReady2Delegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so count <= 1 means the list is now empty.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ThumbnailReady2Delegate != null && oSink.m_ThumbnailReady2Delegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// PrintProgressChanged stores its handler in m_PrintProgressChangedDelegate, with one sink and
	/// cookie per add.
	/// </summary>
	public event _IAMViewXEvents_PrintProgressChangedEventHandler PrintProgressChanged
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_PrintProgressChangedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; only the first equal delegate's sink is removed.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_PrintProgressChangedDelegate != null && oSink.m_PrintProgressChangedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ThumbnailProgressChanged stores its handler in m_ThumbnailProgressChangedDelegate, with one
	/// sink and cookie per add.
	/// </summary>
	public event _IAMViewXEvents_ThumbnailProgressChangedEventHandler ThumbnailProgressChanged
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ThumbnailProgressChangedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; a count of 1 releases the shared connection point.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ThumbnailProgressChangedDelegate != null && oSink.m_ThumbnailProgressChangedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ViewCompleted stores its handler in m_ViewCompletedDelegate, with one sink and cookie per
	/// add.
	/// </summary>
	public event _IAMViewXEvents_ViewCompletedEventHandler ViewCompleted
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ViewCompletedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so the break after RemoveAt is needed.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ViewCompletedDelegate != null && oSink.m_ViewCompletedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// PreviewCompleted stores its handler in m_PreviewCompletedDelegate, with one sink and cookie
	/// per add.
	/// </summary>
	public event _IAMViewXEvents_PreviewCompletedEventHandler PreviewCompleted
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_PreviewCompletedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; when it is 1, both fields are reset to null.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_PreviewCompletedDelegate != null && oSink.m_PreviewCompletedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// OperationProgressChanged stores its handler in m_OperationProgressChangedDelegate, with one
	/// sink and cookie per add.
	/// </summary>
	public event _IAMViewXEvents_OperationProgressChangedEventHandler OperationProgressChanged
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_OperationProgressChangedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so count <= 1 marks the last sink of any event kind.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_OperationProgressChangedDelegate != null && oSink.m_OperationProgressChangedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// OperationCompleted stores its handler in m_OperationCompletedDelegate, with one sink and
	/// cookie per add.
	/// </summary>
	public event _IAMViewXEvents_OperationCompletedEventHandler OperationCompleted
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_OperationCompletedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; only one matching sink is removed per call.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_OperationCompletedDelegate != null && oSink.m_OperationCompletedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// OnDropFile stores its handler in m_OnDropFileDelegate, with one sink and cookie per add.
	/// </summary>
	public event _IAMViewXEvents_OnDropFileEventHandler OnDropFile
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_OnDropFileDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; a count of 1 releases the connection point.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_OnDropFileDelegate != null && oSink.m_OnDropFileDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ViewChanged stores its handler in m_ViewChangedDelegate, with one sink and cookie per add.
	/// </summary>
	public event _IAMViewXEvents_ViewChangedEventHandler ViewChanged
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ViewChangedDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so the stale loop bound is never used after RemoveAt.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ViewChangedDelegate != null && oSink.m_ViewChangedDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ChangeCmdInfo stores its handler in m_ChangeCmdInfoDelegate, with one sink and cookie per
	/// add.
	/// </summary>
	public event _IAMViewXEvents_ChangeCmdInfoEventHandler ChangeCmdInfo
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ChangeCmdInfoDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; when it is 1, the list becomes empty and is dropped.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ChangeCmdInfoDelegate != null && oSink.m_ChangeCmdInfoDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// BeforeContextMenu stores its handler in m_BeforeContextMenuDelegate, separate from
	/// AfterContextMenu.
	/// </summary>
	public event _IAMViewXEvents_BeforeContextMenuEventHandler BeforeContextMenu
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_BeforeContextMenuDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; only the first equal delegate's sink is removed.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_BeforeContextMenuDelegate != null && oSink.m_BeforeContextMenuDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// AfterContextMenu stores its handler in m_AfterContextMenuDelegate, separate from
	/// BeforeContextMenu.
	/// </summary>
	public event _IAMViewXEvents_AfterContextMenuEventHandler AfterContextMenu
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_AfterContextMenuDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so count <= 1 means this was the last sink.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_AfterContextMenuDelegate != null && oSink.m_AfterContextMenuDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// HotSpotEditModeStart stores its handler in m_HotSpotEditModeStartDelegate, with one sink and
	/// cookie per add.
	/// </summary>
	public event _IAMViewXEvents_HotSpotEditModeStartEventHandler HotSpotEditModeStart
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_HotSpotEditModeStartDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; a count of 1 releases the shared connection point.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_HotSpotEditModeStartDelegate != null && oSink.m_HotSpotEditModeStartDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// HotSpotEditModeStop stores its handler in m_HotSpotEditModeStopDelegate, with one sink and
	/// cookie per add.
	/// </summary>
	public event _IAMViewXEvents_HotSpotEditModeStopEventHandler HotSpotEditModeStop
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_HotSpotEditModeStopDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so the break after RemoveAt is required.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_HotSpotEditModeStopDelegate != null && oSink.m_HotSpotEditModeStopDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// HotSpotGetLinkInfo stores its handler in m_HotSpotGetLinkInfoDelegate, with one sink and
	/// cookie per add.
	/// </summary>
	public event _IAMViewXEvents_HotSpotGetLinkInfoEventHandler HotSpotGetLinkInfo
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_HotSpotGetLinkInfoDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; when it is 1, both fields reset and the next add runs
					// Init.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_HotSpotGetLinkInfoDelegate != null && oSink.m_HotSpotGetLinkInfoDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// OnClick stores its handler in m_OnClickDelegate, separate from ClickOld.
	/// </summary>
	public event _IAMViewXEvents_OnClickEventHandler OnClick
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_OnClickDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; only one matching sink is removed per call.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_OnClickDelegate != null && oSink.m_OnClickDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// ReadyStateChange stores its handler in m_ReadyStateChangeDelegate, with one sink and cookie
	/// per add.
	/// </summary>
	public event _IAMViewXEvents_ReadyStateChangeEventHandler ReadyStateChange
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_ReadyStateChangeDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal, so count <= 1 marks the last sink of any event kind.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_ReadyStateChangeDelegate != null && oSink.m_ReadyStateChangeDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// DblClick stores its handler in m_DblClickDelegate, separate from DblClickOld.
	/// </summary>
	public event _IAMViewXEvents_DblClickEventHandler DblClick
	{
		add
		{
			// if ComEventsHelper.Combine() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.AddEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.AddEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IAMViewXEvents_SinkHelper oSink = new _IAMViewXEvents_SinkHelper();
				int cookie;
				m_ConnectionPoint.Advise(oSink, out cookie);
				oSink.m_dwCookie = cookie;
				oSink.m_DblClickDelegate = value;
				m_aEventSinkHelpers.Add(oSink);
			}
		}

		remove
		{
			// if ComEventsHelper.Remove() was used here, we would not need 
			// the lock. We would be able to rely on the fact that EventInfo.RemoveEventHandler()
			// is thread safe. However, since we are not using  ComEventsHelper.Combine() -
			// we can not rely on EventInfo.RemoveEventHandler() being thread safe, 
			// and need to manually syncronize changes to m_aEventSinkHelpers array.

			lock (this)
			{
				if (m_aEventSinkHelpers != null)
				{
					// Count before removal; a count of 1 releases the connection point and clears
					// the list.
					int count = m_aEventSinkHelpers.Count;
					for (int i = 0; i < count; i++)
					{
						_IAMViewXEvents_SinkHelper oSink = (_IAMViewXEvents_SinkHelper)(m_aEventSinkHelpers[i]);
						if (oSink.m_DblClickDelegate != null && oSink.m_DblClickDelegate.Equals(value) == true)
						{
							// remove the sink from array
							m_aEventSinkHelpers.RemoveAt(i);
							// unadvise the connection point
							m_ConnectionPoint.Unadvise(oSink.m_dwCookie);
							// if this was teh last event - do the cleanup
							if (count <= 1)
							{
								// release the connection point object
								Marshal.ReleaseComObject(m_ConnectionPoint);
								// abandon the array
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
		}
	}

	#endregion

	#region Constructor
	public _IAMViewXEvents_EventProvider(object container)
	{
		// The cast runs here, so a container without IConnectionPointContainer fails at
		// construction rather than at the first subscription. False means the reference is not
		// tracked through finalization.
		m_wkConnectionPointContainer = new WeakReference((IConnectionPointContainer)container, false);
	}
	#endregion
	#region IDispose
	public void Dispose()
	{
		// Unadvises every sink and releases the connection point on dispose.
		this.DisconnectAllSinks();

		// Suppressing finalization after the cleanup keeps the collector from running it a second
		// time.
		GC.SuppressFinalize(this);
	}
	#endregion
}
}
