/*
 * Wraps a COM ActiveX control, identified by its class id, as a Windows Forms control. Most
 * properties and methods pass straight through to the control's ICompareControlEx interface, which
 * is held in ocx. AxHost creates the COM object. AttachInterfaces then casts it into ocx, and
 * CreateSink connects an event sink to the control's _IAMCompareEvents connection point.
 * DetachSink later disconnects that sink. While ocx is null, most members throw
 * InvalidActiveXStateException, but Enabled and BackColor fall back to the base Control values.
 * The public events are raised only through the internal RaiseOn methods, which are reachable from
 * the multicaster built with this instance.
 */
using System;
using System.Drawing;
using System.Reflection;

using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxFenveTor.IxvoRa.Interop.AMViewX2Ex
{
    /// <summary>
    /// The Clsid attribute names the COM class this wrapper hosts, and it must match the string
    /// passed to the base constructor. DefaultEvent makes HelpGenerate the event the designer wires
    /// up first.
    /// </summary>
    [DesignTimeVisible(true), AxHost.ClsidAttribute("{f8a86685-98c9-11d2-ae8e-008048ec3e75}"), DefaultEventAttribute("HelpGenerate")]
    public class AxAMCompare : AxHost
    {
        /// <summary>
        /// Typed view of the hosted COM object. It stays null until AttachInterfaces succeeds, and
        /// every guarded member below checks it before touching the control.
        /// </summary>
        private FenveTor.IxvoRa.Interop.AMViewX2Ex.ICompareControlEx ocx;

        /// <summary>
        /// Sink object created in CreateSink with a reference back to this wrapper, so incoming COM
        /// events can reach the RaiseOn methods.
        /// </summary>
        private AxAMCompareEventMulticaster eventMulticaster;
        /// <summary>
        /// Handle for the connection between the sink and the control. If CreateSink fails before
        /// it is assigned, it keeps its previous value, and DetachSink swallows whatever Disconnect
        /// then throws.
        /// </summary>
        private ConnectionPointCookie cookie;

        /// <summary>
        /// AxHost uses this class id string to create the COM object. Nothing here touches ocx,
        /// which is filled in later by AttachInterfaces.
        /// </summary>
        public AxAMCompare()
            : base("f8a86685-98c9-11d2-ae8e-008048ec3e75")
        {
        }

        /// <summary>
        /// The DispId is the dispatch id of the matching COM member. Hidden serialization keeps the
        /// designer from writing this value into generated code, because reading it before the
        /// control exists would throw.
        /// </summary>
        [DispId(0x00000001), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string AppName
        {
            get
            {
                // Every plain pass-through member repeats this guard, so it fails with a named
                // InvalidActiveXStateException rather than a NullReferenceException when the
                // control is not attached.
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AppName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.AppName;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("AppName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.AppName = value;
            }
        }

        /// <summary>
        /// Reads and writes the COM member CompanyName under a different name. Control already has
        /// its own read-only CompanyName, so the two properties return different values.
        /// </summary>
        [DispId(0x00000002), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string CtlCompanyName
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CtlCompanyName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.CompanyName;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("CtlCompanyName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.CompanyName = value;
            }
        }

        [DispId(0x00000003), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string HelpFile
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HelpFile", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.HelpFile;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HelpFile", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.HelpFile = value;
            }
        }

        /// <summary>
        /// The path strings pass to the control unchanged, and the wrapper does no checks on
        /// existence, emptiness or null.
        /// </summary>
        [DispId(0x00000004), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string LeftDocPath
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LeftDocPath", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.LeftDocPath;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LeftDocPath", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.LeftDocPath = value;
            }
        }

        [DispId(0x00000005), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string RightDocPath
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RightDocPath", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.RightDocPath;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RightDocPath", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.RightDocPath = value;
            }
        }

        [DispId(0x00000006), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string ViewOptProfile
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ViewOptProfile", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ViewOptProfile;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ViewOptProfile", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ViewOptProfile = value;
            }
        }

        [DispId(0x00000007), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string LeftDisplayName
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LeftDisplayName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.LeftDisplayName;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("LeftDisplayName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.LeftDisplayName = value;
            }
        }

        [DispId(0x00000008), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual string RightDisplayName
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RightDisplayName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.RightDisplayName;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("RightDisplayName", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.RightDisplayName = value;
            }
        }

        /// <summary>
        /// Typed as int rather than bool, so callers pass whatever integer values the COM control
        /// accepts, and the wrapper does not range-check them.
        /// </summary>
        [DispId(0x00000009), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual int BrowseButtonsVisible
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseButtonsVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.BrowseButtonsVisible;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BrowseButtonsVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.BrowseButtonsVisible = value;
            }
        }

        [DispId(0x0000000a), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual int OLEDropAllowed
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("OLEDropAllowed", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.OLEDropAllowed;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("OLEDropAllowed", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.OLEDropAllowed = value;
            }
        }

        /// <summary>
        /// Negative DispIds fall in the range OLE reserves for standard properties. Here the value
        /// is still passed straight through to the control.
        /// </summary>
        [DispId(-526), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual int Index
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Index", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.Index;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("Index", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.Index = value;
            }
        }

        /// <summary>
        /// Unlike Enabled and BackColor, this property only reads and writes the COM control's
        /// value and keeps no copy on the base Control.
        /// </summary>
        [DispId(-516), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Browsable(true)]
        public virtual bool TabStop
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TabStop", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.TabStop;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("TabStop", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.TabStop = value;
            }
        }

        /// <summary>
        /// Enabled is kept in two places. The getter prefers the COM value once ocx is attached and
        /// PropsValid reports that properties can be read; otherwise it returns the base value.
        /// </summary>
        [DispId(-514), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Browsable(true)]
        public override bool Enabled
        {
            get
            {
                if (ocx != null && PropsValid())
                {
                    return ocx.Enabled;
                }
                return base.Enabled;
            }
            set
            {
                // The base is set first and unconditionally, so a value set before the control
                // attaches is still held by Control.
                base.Enabled = value;
                if (ocx != null)
                {
                    ocx.Enabled = value;
                }
            }
        }

        /// <summary>
        /// The COM side stores the color as an unsigned OLE_COLOR, whose low bytes are red, green
        /// and blue. Pure red, Color.FromArgb(255, 0, 0), therefore crosses as 0x000000FF.
        /// </summary>
        [DispId((-501)), System.Runtime.InteropServices.ComAliasNameAttribute("System.UInt32"), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Browsable(true), Bindable(true)]
        public override Color BackColor
        {
            get
            {
                if (ocx != null && PropsValid())
                {
                    // Converts the OLE_COLOR back to a System.Drawing.Color, but only when ocx is
                    // present and PropsValid is true; otherwise the base BackColor is returned.
                    return AxHost.GetColorFromOleColor(ocx.BackColor);
                }
                return base.BackColor;
            }
            set
            {
                // As with Enabled, the base color is always updated before forwarding, so the base
                // keeps the last value even while ocx is null.
                base.BackColor = value;
                if (ocx != null)
                {
                    ocx.BackColor = AxHost.GetOleColorFromColor(value);
                }
            }
        }

        /// <summary>
        /// An integer style code taken straight from the control, with no mapping to the Windows
        /// Forms BorderStyle enum.
        /// </summary>
        [DispId(-504), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public virtual int BorderStyle
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.BorderStyle;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.BorderStyle = value;
            }
        }

        [DispId(-505), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public virtual int BorderWidth
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BorderWidth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.BorderWidth;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BorderWidth", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.BorderWidth = value;
            }
        }

        /// <summary>
        /// Read-only window handle as reported by the COM control. It is hidden from the property
        /// grid and has no setter.
        /// </summary>
        [DispId(-515), System.Runtime.InteropServices.ComAliasNameAttribute("System.IntPtr"), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Browsable(false), Bindable(true)]
        public virtual IntPtr HWND
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("HWND", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.HWND;
            }
        }

        [DispId(-519), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden), Bindable(true)]
        public virtual bool BorderVisible
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.BorderVisible;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.BorderVisible = value;
            }
        }

        /// <summary>
        /// Integer pane selector passed through unchanged. The wrapper itself raises neither
        /// ChangingActivePane nor ChangeActivePane when it is set.
        /// </summary>
        [DispId(0x0000000f), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual int ActivePane
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ActivePane", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ActivePane;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ActivePane", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ActivePane = value;
            }
        }


        [DispId(0x00000010), System.ComponentModel.DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public virtual bool ViewerToolbarVisible
        {
            get
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ViewerToolbarVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return ocx.ViewerToolbarVisible;
            }
            set
            {
                if (ocx == null)
                {
                    throw new AxHost.InvalidActiveXStateException("ViewerToolbarVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }
                ocx.ViewerToolbarVisible = value;
            }
        }

        /// <summary>
        /// Each event below is fired only from its matching internal RaiseOn method. HelpGenerate
        /// is also the class's default event.
        /// </summary>
        public event _IAMCompareEvents_HelpGenerateEventHandler HelpGenerate;

        public event _IAMCompareEvents_LeftBrowseButtonClickedEventHandler LeftBrowseButtonClicked;

        public event _IAMCompareEvents_RightBrowseButtonClickedEventHandler RightBrowseButtonClicked;

        public event _IAMCompareEvents_CompareCompletedEventHandler CompareCompleted;

        public event _IAMCompareEvents_SubFileOperationEventHandler SubFileOperation;

        public event _IAMCompareEvents_BeforeContextMenuEventHandler BeforeContextMenu;

        /// <summary>
        /// This event carries no data of its own, so it uses the plain EventHandler signature
        /// instead of a generated delegate type.
        /// </summary>
        public event EventHandler AfterContextMenu;

        public event _IAMCompareEvents_ChangingActivePaneEventHandler ChangingActivePane;

        public event _IAMCompareEvents_ChangeActivePaneEventHandler ChangeActivePane;

        public event _IAMCompareEvents_ChangeCmdInfoEventHandler ChangeCmdInfo;

        public event _IAMCompareEvents_ViewCompletedEventHandler ViewCompleted;

        public event _IAMCompareEvents_DataPathChangedEventHandler DataPathChanged;

        public event _IAMCompareEvents_OnDropFileEventHandler OnDropFile;

        /// <summary>
        /// The integer argument is forwarded unchecked, and any error the COM call raises
        /// propagates to the caller.
        /// </summary>
        public virtual void PrintDiff(int pdf)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("PrintDiff", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.PrintDiff(pdf);
        }


        /// <summary>
        /// Flags are passed through as given. The method returns when the COM call returns, and the
        /// wrapper does not itself wait for any event.
        /// </summary>
        public virtual void Compare(int lFlags)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("Compare", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.Compare(lFlags);
        }


        /// <summary>
        /// Passes the caller's out parameter straight to the COM method, so the enumerator it
        /// receives comes directly from the control.
        /// </summary>
        public virtual void EnumCommands(int lCmdID, out FenveTor.IxvoRa.Interop.AMViewX2Ex.IEnumCommands ppCommands)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("EnumCommands", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.EnumCommands(lCmdID, out ppCommands);
        }


        /// <summary>
        /// pvarParams is passed by reference, so the control may replace it. pvarResult receives
        /// whatever object the COM call writes.
        /// </summary>
        public virtual void ExecuteCmd(uint nCmd, ref object pvarParams, out object pvarResult)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("ExecuteCmd", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.ExecuteCmd(nCmd, ref pvarParams, out pvarResult);
        }


        /// <summary>
        /// Both arguments go by reference, so changes the control makes to either are visible to
        /// the caller after the call.
        /// </summary>
        public virtual void PutProperty(ref object pvarID, ref object pvarValue)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("PutProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            ocx.PutProperty(ref pvarID, ref pvarValue);
        }

        /// <summary>
        /// One-argument overload. Reflection supplies Missing.Value as the second argument, and COM
        /// interop treats that as an omitted optional parameter.
        /// </summary>
        public virtual object GetProperty(ref object pvarID)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            object[] paramsArray = new object[] { pvarID,  System.Reflection.Missing.Value };
            Type targetType = typeof(FenveTor.IxvoRa.Interop.AMViewX2Ex.ICompareControlEx);
            // Looks up the interface method by name and invokes it on ocx with the argument array
            // built above.
            MethodInfo targetType_DynamicInvokeMember = targetType.GetMethod("GetProperty");
            object returnVal = targetType_DynamicInvokeMember.Invoke(ocx, paramsArray);
            // Reflection writes by-reference results back into paramsArray rather than into the
            // caller's variable. Copying element zero back makes a pvarID changed by the control
            // visible to the caller.
            pvarID = paramsArray[0];

            return returnVal;
        }

        /// <summary>
        /// Two-argument overload that calls the interface method directly, so both ref arguments
        /// flow back without copying.
        /// </summary>
        public virtual object GetProperty(ref object pvarID, ref object pvarDefault)
        {
            if (ocx == null)
            {
                throw new AxHost.InvalidActiveXStateException("GetProperty", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return ocx.GetProperty(ref pvarID, ref pvarDefault);
        }

        /// <summary>
        /// Connects the sink to the control's event interface. It depends on AttachInterfaces
        /// having already set ocx, because ocx is the object whose connection point is used.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxAMCompareEventMulticaster(this);
                // Any failure here, including a null ocx, is swallowed. The control then still
                // works for properties and methods but raises none of the events above.
                cookie = new ConnectionPointCookie(ocx, eventMulticaster, typeof(FenveTor.IxvoRa.Interop.AMViewX2Ex._IAMCompareEvents));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ends the event connection made in CreateSink. Exceptions, including a null cookie after
        /// a failed connect, are caught and ignored.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                cookie.Disconnect();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Obtains the COM object from AxHost and casts it to the expected interface.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                // If the cast or GetOcx fails, the exception is swallowed and ocx stays null.
                // Every guarded member then throws InvalidActiveXStateException instead.
                ocx = (FenveTor.IxvoRa.Interop.AMViewX2Ex.ICompareControlEx)GetOcx();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each RaiseOn method checks for subscribers and, when there are any, passes the sender
        /// and event data on unchanged. With no subscribers, the event is dropped silently.
        /// </summary>
        internal void RaiseOnHelpGenerate(object sender, _IAMCompareEvents_HelpGenerateEvent e)
        {
            if (HelpGenerate != null) HelpGenerate(sender, e);
        }

        internal void RaiseOnLeftBrowseButtonClicked(object sender, _IAMCompareEvents_LeftBrowseButtonClickedEvent e)
        {
            if (LeftBrowseButtonClicked != null) LeftBrowseButtonClicked(sender, e);
        }

        internal void RaiseOnRightBrowseButtonClicked(object sender, _IAMCompareEvents_RightBrowseButtonClickedEvent e)
        {
            if (RightBrowseButtonClicked != null) RightBrowseButtonClicked(sender, e);
        }

        /// <summary>
        /// The argument object is handed on as received, so handlers see the same event data object
        /// the caller built.
        /// </summary>
        internal void RaiseOnCompareCompleted(object sender, _IAMCompareEvents_CompareCompletedEvent e)
        {
            if (CompareCompleted != null) CompareCompleted(sender, e);
        }

        internal void RaiseOnSubFileOperation(object sender, _IAMCompareEvents_SubFileOperationEvent e)
        {
            if (SubFileOperation != null) SubFileOperation(sender, e);
        }

        /// <summary>
        /// Passes the same argument object to every handler in order, so a later handler sees
        /// changes an earlier one made to it.
        /// </summary>
        internal void RaiseOnBeforeContextMenu(object sender, _IAMCompareEvents_BeforeContextMenuEvent e)
        {
            if (BeforeContextMenu != null) BeforeContextMenu(sender, e);
        }

        /// <summary>
        /// Receives plain EventArgs, matching the AfterContextMenu signature.
        /// </summary>
        internal void RaiseOnAfterContextMenu(object sender, EventArgs e)
        {
            if (AfterContextMenu != null) AfterContextMenu(sender, e);
        }

        /// <summary>
        /// As with the other RaiseOn methods, this does nothing when no handler is attached to
        /// ChangingActivePane.
        /// </summary>
        internal void RaiseOnChangingActivePane(object sender, _IAMCompareEvents_ChangingActivePaneEvent e)
        {
            if (ChangingActivePane != null) ChangingActivePane(sender, e);
        }

        internal void RaiseOnChangeActivePane(object sender, _IAMCompareEvents_ChangeActivePaneEvent e)
        {
            if (ChangeActivePane != null) ChangeActivePane(sender, e);
        }

        internal void RaiseOnChangeCmdInfo(object sender, _IAMCompareEvents_ChangeCmdInfoEvent e)
        {
            if (ChangeCmdInfo != null) ChangeCmdInfo(sender, e);
        }

        internal void RaiseOnViewCompleted(object sender, _IAMCompareEvents_ViewCompletedEvent e)
        {
            if (ViewCompleted != null) ViewCompleted(sender, e);
        }

        internal void RaiseOnDataPathChanged(object sender, _IAMCompareEvents_DataPathChangedEvent e)
        {
            if (DataPathChanged != null) DataPathChanged(sender, e);
        }

        /// <summary>
        /// The doubled On comes from the event's own name, OnDropFile, placed after the RaiseOn
        /// prefix.
        /// </summary>
        internal void RaiseOnOnDropFile(object sender, _IAMCompareEvents_OnDropFileEvent e)
        {
            if (OnDropFile != null) OnDropFile(sender, e);
        }
    }

}
