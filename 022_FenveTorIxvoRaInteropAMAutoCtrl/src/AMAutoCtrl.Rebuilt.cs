/*
 * Declares the COM interop types for four automation controls (combo box, currency edit, date-time
 * picker and RTF memo) that raise one shared set of events. Each coclass interface joins its
 * control's default interface with _IAMTeldavioAutoControlsEvents_Event, so one reference both
 * drives the control and subscribes to its events. The ComEventInterface attribute routes those
 * subscriptions to _IAMTeldavioAutoControlsEvents_EventProvider. Each control class repeats the
 * same ten add_/remove_ members as extern declarations whose bodies come from the runtime's COM
 * binding. When the provider is finalized, it unadvises the sink helpers it holds and releases its
 * connection point, all under a lock on itself.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    // Coclass interface of AMComboBoxClass: IID of its default interface IAMComboBox.
    [ComImport, Guid("E80ADE0A-CD3F-492E-8349-5A48F3D73CCF"), CoClass(typeof(AMComboBoxClass))]
    public partial interface AMComboBox : IAMComboBox, _IAMTeldavioAutoControlsEvents_Event
    {
    }

    // Coclass interface of AMCurrencyEditClass: IID of its default interface IAMCurrencyEdit.
    [ComImport, Guid("71E9E10E-6937-4430-B48A-FA51D0C28D43"), CoClass(typeof(AMCurrencyEditClass))]
    public partial interface AMCurrencyEdit : IAMCurrencyEdit, _IAMTeldavioAutoControlsEvents_Event
    {
    }

    // Coclass interface of AMDateTimePickerClass: IID of its default interface IAMDateTimePicker.
    [ComImport, Guid("9A158761-C772-4414-9128-CB13766AD878"), CoClass(typeof(AMDateTimePickerClass))]
    public partial interface AMDateTimePicker : IAMDateTimePicker, _IAMTeldavioAutoControlsEvents_Event
    {
    }

    // Coclass interface of AMRTFMemoClass: IID of its default interface IAMRTFMemo.
    [ComImport, Guid("363656F6-CF41-4539-8628-159E11C6D26F"), CoClass(typeof(AMRTFMemoClass))]
    public partial interface AMRTFMemo : IAMRTFMemo, _IAMTeldavioAutoControlsEvents_Event
    {
    }

    // Rebuilt from _IAMTeldavioAutoControlsEvents_EventProvider, with add_/remove_ methods: the form that provider
    // implements them in; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(_IAMTeldavioAutoControlsEvents), typeof(_IAMTeldavioAutoControlsEvents_EventProvider))]
    public partial interface _IAMTeldavioAutoControlsEvents_Event
    {
        /// <summary>
        /// Handlers are attached and detached by explicit add_/remove_ calls, one pair per event,
        /// each taking the delegate type named after its event. The provider keeps its connections
        /// as sink helpers with cookies, and its finalizer below unadvises them.
        /// </summary>
        void add_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        void remove_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        /// <summary>
        /// OnFocus, OnDropDown, OnChangeExtents and OnChangeWithID follow the same pair pattern,
        /// and the control classes below repeat them in this same order.
        /// </summary>
        void add_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        void remove_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        void add_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        void remove_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        void add_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        void remove_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        /// <summary>
        /// OnChangeWithID has a delegate type of its own, separate from OnChange's, so a handler
        /// written for one cannot be passed to the other's add_ method.
        /// </summary>
        void add_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
        void remove_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
    }


    // The members AMComboBoxClass lists _IAMTeldavioAutoControlsEvents_Event for.
    public partial class AMComboBoxClass
    {
        /// <summary>
        /// These public virtual extern members match the event interface one for one and in the
        /// same order. Their bodies are supplied by the runtime's COM binding, not by C#.
        /// </summary>
        public virtual extern void add_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        public virtual extern void remove_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        public virtual extern void add_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        public virtual extern void remove_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        public virtual extern void add_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        public virtual extern void remove_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        public virtual extern void add_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        public virtual extern void remove_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        public virtual extern void add_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
        public virtual extern void remove_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
    }

    // The members AMCurrencyEditClass lists _IAMTeldavioAutoControlsEvents_Event for.
    public partial class AMCurrencyEditClass
    {
        /// <summary>
        /// These are the same ten members as the combo box's, with identical signatures. A change
        /// to a delegate type or to the event interface has to be repeated in each of the four
        /// control classes.
        /// </summary>
        public virtual extern void add_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        public virtual extern void remove_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        public virtual extern void add_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        public virtual extern void remove_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        public virtual extern void add_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        public virtual extern void remove_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        public virtual extern void add_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        public virtual extern void remove_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        public virtual extern void add_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
        public virtual extern void remove_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
    }

    // The members AMDateTimePickerClass lists _IAMTeldavioAutoControlsEvents_Event for.
    public partial class AMDateTimePickerClass
    {
        /// <summary>
        /// These mirror the combo box's event members exactly.
        /// </summary>
        public virtual extern void add_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        public virtual extern void remove_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        public virtual extern void add_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        public virtual extern void remove_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        public virtual extern void add_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        public virtual extern void remove_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        public virtual extern void add_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        public virtual extern void remove_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        public virtual extern void add_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
        public virtual extern void remove_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
    }

    // The members AMRTFMemoClass lists _IAMTeldavioAutoControlsEvents_Event for.
    public partial class AMRTFMemoClass
    {
        /// <summary>
        /// These mirror the combo box's event members exactly. This is the last of the four classes
        /// that must stay in step with the event interface.
        /// </summary>
        public virtual extern void add_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        public virtual extern void remove_OnChange(_IAMTeldavioAutoControlsEvents_OnChangeEventHandler handler);
        public virtual extern void add_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        public virtual extern void remove_OnFocus(_IAMTeldavioAutoControlsEvents_OnFocusEventHandler handler);
        public virtual extern void add_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        public virtual extern void remove_OnDropDown(_IAMTeldavioAutoControlsEvents_OnDropDownEventHandler handler);
        public virtual extern void add_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        public virtual extern void remove_OnChangeExtents(_IAMTeldavioAutoControlsEvents_OnChangeExtentsEventHandler handler);
        public virtual extern void add_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
        public virtual extern void remove_OnChangeWithID(_IAMTeldavioAutoControlsEvents_OnChangeWithIDEventHandler handler);
    }

    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class _IAMTeldavioAutoControlsEvents_EventProvider
    {
        /// <summary>
        /// This runs on the finalizer thread when the garbage collector reclaims the provider. It
        /// locks the provider object itself, so it cannot interleave with other code holding that
        /// same lock.
        /// </summary>
        ~_IAMTeldavioAutoControlsEvents_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // A null connection point means none was obtained, so there is no connection to
                // end and nothing to release.
                if (m_ConnectionPoint != null)
                {
                    // The count is read once, and the loop visits positions 0 to count-1. For
                    // example, two sink helpers give Unadvise calls for index 0 and index 1.
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Entries come back as object and are cast to the sink helper type. An
                        // entry of any other type throws InvalidCastException, which the catch
                        // below absorbs, ending the loop at that point.
                        _IAMTeldavioAutoControlsEvents_SinkHelper sinkHelper = (_IAMTeldavioAutoControlsEvents_SinkHelper)m_aEventSinkHelpers[i];
                        // The cookie identifies the connection made for this sink. Unadvise ends
                        // that connection, so the COM object stops calling into the sink.
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    // This drops the runtime callable wrapper's reference to the connection point
                    // once the loop has ended its connections.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Exit sits in finally, so the lock is released even when the cast or Unadvise
                // throws. The catch swallows such exceptions because an exception escaping a
                // finalizer terminates the process.
                System.Threading.Monitor.Exit(this);
            }
        }
    }
}
