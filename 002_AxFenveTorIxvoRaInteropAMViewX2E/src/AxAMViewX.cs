/*
 * Hosts the viewer ActiveX control on a form and turns its COM events into .NET events. AxHost
 * calls the three overrides in turn: AttachInterfaces casts the created control to IAMViewX and
 * keeps it in ocx, CreateSink connects a multicaster to the control's _IAMViewXEvents connection
 * point, and DetachSink cuts that connection again. The multicaster calls the internal RaiseOn
 * methods, and each one passes sender and event object unchanged to the public event of the same
 * name. All three overrides swallow their exceptions, so a control that lacks the interface or the
 * connection point still loads but raises no events.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxFenveTor.IxvoRa.Interop.AMViewX2Ex
{
    /// <summary>
    /// Windows Forms host for the viewer ActiveX control (AMViewXClass), made like AxAMCompare: the
    /// control's _IAMViewXEvents come back through AxAMViewXEventMulticaster and are raised as the
    /// events below, with this host as sender.
    /// </summary>
    [DesignTimeVisible(true), AxHost.ClsidAttribute("{6c3b1e62-4a0f-5d3b-8e21-0b7c9a4d2e02}"), DefaultEvent("ViewCompleted")]
    public class AxAMViewX : AxHost
    {
        /// <summary>
        /// The control's own interface, set in AttachInterfaces; CreateSink makes the connection on
        /// this object, so it must be set first.
        /// </summary>
        private FenveTor.IxvoRa.Interop.AMViewX2Ex.IAMViewX ocx;

        /// <summary>
        /// Receives the control's event calls; it is given this host so that it can call the
        /// RaiseOn methods below.
        /// </summary>
        private AxAMViewXEventMulticaster eventMulticaster;

        /// <summary>
        /// Handle on the event connection made in CreateSink, used only to disconnect it; it stays
        /// null if connecting failed.
        /// </summary>
        private ConnectionPointCookie cookie;

        /// <summary>
        /// AxHost creates the ActiveX control from this CLSID, which is the same one given in
        /// ClsidAttribute.
        /// </summary>
        public AxAMViewX()
            : base("6c3b1e62-4a0f-5d3b-8e21-0b7c9a4d2e02")
        {
        }

        /// <summary>
        /// Public events, one for each RaiseOn method; the ones typed with the interop delegates
        /// carry the control's event objects as the multicaster builds them.
        /// </summary>
        public event _IAMViewXEvents_SubFileOperationEventHandler SubFileOperation;
        public event _IAMViewXEvents_HelpGenerateEventHandler HelpGenerate;
        /// <summary>
        /// DataPathChange, ClickOld, DblClickOld, ViewChanged, AfterContextMenu and DblClick are
        /// plain EventHandler events, because their RaiseOn methods take only EventArgs.
        /// </summary>
        public event EventHandler DataPathChange;
        public event _IAMViewXEvents_FormatDetectedEventHandler FormatDetected;
        public event _IAMViewXEvents_RedlineEditModeStartEventHandler RedlineEditModeStart;
        public event _IAMViewXEvents_RedlineEditModeStopEventHandler RedlineEditModeStop;
        public event _IAMViewXEvents_FileClosedEventHandler FileClosed;
        public event _IAMViewXEvents_BeforePrintEventHandler BeforePrint;
        public event _IAMViewXEvents_BeforePreviewEventHandler BeforePreview;
        public event _IAMViewXEvents_ThumbnailReadyEventHandler ThumbnailReady;
        public event _IAMViewXEvents_MetafileReadyEventHandler MetafileReady;
        public event _IAMViewXEvents_ClipboardReadyEventHandler ClipboardReady;
        public event _IAMViewXEvents_ProgressChangedEventHandler ProgressChanged;
        public event EventHandler ClickOld;
        public event EventHandler DblClickOld;
        public event _IAMViewXEvents_PrintCompletedEventHandler PrintCompleted;
        public event _IAMViewXEvents_ThumbnailReady2EventHandler ThumbnailReady2;
        public event _IAMViewXEvents_PrintProgressChangedEventHandler PrintProgressChanged;
        public event _IAMViewXEvents_ThumbnailProgressChangedEventHandler ThumbnailProgressChanged;
        /// <summary>
        /// This is the DefaultEvent, so the Windows Forms designer creates a ViewCompleted handler
        /// when the control is double-clicked.
        /// </summary>
        public event _IAMViewXEvents_ViewCompletedEventHandler ViewCompleted;
        public event _IAMViewXEvents_PreviewCompletedEventHandler PreviewCompleted;
        public event _IAMViewXEvents_OperationProgressChangedEventHandler OperationProgressChanged;
        public event _IAMViewXEvents_OperationCompletedEventHandler OperationCompleted;
        public event _IAMViewXEvents_OnDropFileEventHandler OnDropFile;
        public event EventHandler ViewChanged;
        public event _IAMViewXEvents_ChangeCmdInfoEventHandler ChangeCmdInfo;
        public event _IAMViewXEvents_BeforeContextMenuEventHandler BeforeContextMenu;
        public event EventHandler AfterContextMenu;
        public event _IAMViewXEvents_HotSpotEditModeStartEventHandler HotSpotEditModeStart;
        public event _IAMViewXEvents_HotSpotEditModeStopEventHandler HotSpotEditModeStop;
        public event _IAMViewXEvents_HotSpotGetLinkInfoEventHandler HotSpotGetLinkInfo;
        public event _IAMViewXEvents_OnClickEventHandler OnClick;
        public event _IAMViewXEvents_ReadyStateChangeEventHandler ReadyStateChange;
        public event EventHandler DblClick;

        /// <summary>
        /// Runs after AttachInterfaces has set ocx. If ocx is null or the control has no
        /// _IAMViewXEvents connection point, the exception is swallowed and cookie stays null, so
        /// no event reaches the RaiseOn methods.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                eventMulticaster = new AxAMViewXEventMulticaster(this);
                cookie = new ConnectionPointCookie(ocx, eventMulticaster, typeof(FenveTor.IxvoRa.Interop.AMViewX2Ex._IAMViewXEvents));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// If CreateSink failed, cookie is null and the call below throws; the catch swallows that
        /// exception as well, so detaching always completes.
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
        /// GetOcx gives the underlying COM object. If the cast to IAMViewX fails, ocx stays null
        /// and the later CreateSink fails in turn.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                ocx = (FenveTor.IxvoRa.Interop.AMViewX2Ex.IAMViewX)GetOcx();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each RaiseOn method follows the same pattern: it is called by the multicaster, passes
        /// sender and e on as they arrive, and does nothing when no handler is attached.
        /// </summary>
        internal void RaiseOnSubFileOperation(object sender, _IAMViewXEvents_SubFileOperationEvent e)
        {
            if (SubFileOperation != null) SubFileOperation(sender, e);
        }

        /// <summary>
        /// Forwards the control's HelpGenerate call; e is the interop event object, so handlers
        /// read its fields as the control filled them.
        /// </summary>
        internal void RaiseOnHelpGenerate(object sender, _IAMViewXEvents_HelpGenerateEvent e)
        {
            if (HelpGenerate != null) HelpGenerate(sender, e);
        }

        /// <summary>
        /// Plain notification with no data from the control; e is whatever EventArgs the
        /// multicaster passes.
        /// </summary>
        internal void RaiseOnDataPathChange(object sender, EventArgs e)
        {
            if (DataPathChange != null) DataPathChange(sender, e);
        }

        /// <summary>
        /// Forwards FormatDetected, which is raised through the same connection as every other
        /// event, on the thread the control calls back on.
        /// </summary>
        internal void RaiseOnFormatDetected(object sender, _IAMViewXEvents_FormatDetectedEvent e)
        {
            if (FormatDetected != null) FormatDetected(sender, e);
        }

        /// <summary>
        /// The RedlineEditModeStart and RedlineEditModeStop events are separate, so a handler that
        /// tracks the mode has to subscribe to both.
        /// </summary>
        internal void RaiseOnRedlineEditModeStart(object sender, _IAMViewXEvents_RedlineEditModeStartEvent e)
        {
            if (RedlineEditModeStart != null) RedlineEditModeStart(sender, e);
        }

        internal void RaiseOnRedlineEditModeStop(object sender, _IAMViewXEvents_RedlineEditModeStopEvent e)
        {
            if (RedlineEditModeStop != null) RedlineEditModeStop(sender, e);
        }

        /// <summary>
        /// Forwards FileClosed, carrying the control's event object unchanged.
        /// </summary>
        internal void RaiseOnFileClosed(object sender, _IAMViewXEvents_FileClosedEvent e)
        {
            if (FileClosed != null) FileClosed(sender, e);
        }

        /// <summary>
        /// BeforePrint and BeforePreview hand their event objects to handlers before the control
        /// goes on; the object is the same instance the multicaster got.
        /// </summary>
        internal void RaiseOnBeforePrint(object sender, _IAMViewXEvents_BeforePrintEvent e)
        {
            if (BeforePrint != null) BeforePrint(sender, e);
        }

        internal void RaiseOnBeforePreview(object sender, _IAMViewXEvents_BeforePreviewEvent e)
        {
            if (BeforePreview != null) BeforePreview(sender, e);
        }

        /// <summary>
        /// ThumbnailReady and ThumbnailReady2 are distinct events with distinct event classes;
        /// subscribing to one does not deliver the other.
        /// </summary>
        internal void RaiseOnThumbnailReady(object sender, _IAMViewXEvents_ThumbnailReadyEvent e)
        {
            if (ThumbnailReady != null) ThumbnailReady(sender, e);
        }

        internal void RaiseOnMetafileReady(object sender, _IAMViewXEvents_MetafileReadyEvent e)
        {
            if (MetafileReady != null) MetafileReady(sender, e);
        }

        internal void RaiseOnClipboardReady(object sender, _IAMViewXEvents_ClipboardReadyEvent e)
        {
            if (ClipboardReady != null) ClipboardReady(sender, e);
        }

        /// <summary>
        /// ProgressChanged, PrintProgressChanged, ThumbnailProgressChanged and
        /// OperationProgressChanged each have their own event and RaiseOn method.
        /// </summary>
        internal void RaiseOnProgressChanged(object sender, _IAMViewXEvents_ProgressChangedEvent e)
        {
            if (ProgressChanged != null) ProgressChanged(sender, e);
        }

        /// <summary>
        /// ClickOld and DblClickOld carry only EventArgs, unlike OnClick, which carries an interop
        /// event object.
        /// </summary>
        internal void RaiseOnClickOld(object sender, EventArgs e)
        {
            if (ClickOld != null) ClickOld(sender, e);
        }

        internal void RaiseOnDblClickOld(object sender, EventArgs e)
        {
            if (DblClickOld != null) DblClickOld(sender, e);
        }

        /// <summary>
        /// Forwards PrintCompleted; like every RaiseOn method, it adds no handling of its own.
        /// </summary>
        internal void RaiseOnPrintCompleted(object sender, _IAMViewXEvents_PrintCompletedEvent e)
        {
            if (PrintCompleted != null) PrintCompleted(sender, e);
        }

        internal void RaiseOnThumbnailReady2(object sender, _IAMViewXEvents_ThumbnailReady2Event e)
        {
            if (ThumbnailReady2 != null) ThumbnailReady2(sender, e);
        }

        internal void RaiseOnPrintProgressChanged(object sender, _IAMViewXEvents_PrintProgressChangedEvent e)
        {
            if (PrintProgressChanged != null) PrintProgressChanged(sender, e);
        }

        internal void RaiseOnThumbnailProgressChanged(object sender, _IAMViewXEvents_ThumbnailProgressChangedEvent e)
        {
            if (ThumbnailProgressChanged != null) ThumbnailProgressChanged(sender, e);
        }

        /// <summary>
        /// Forwards ViewCompleted, the host's default event.
        /// </summary>
        internal void RaiseOnViewCompleted(object sender, _IAMViewXEvents_ViewCompletedEvent e)
        {
            if (ViewCompleted != null) ViewCompleted(sender, e);
        }

        internal void RaiseOnPreviewCompleted(object sender, _IAMViewXEvents_PreviewCompletedEvent e)
        {
            if (PreviewCompleted != null) PreviewCompleted(sender, e);
        }

        internal void RaiseOnOperationProgressChanged(object sender, _IAMViewXEvents_OperationProgressChangedEvent e)
        {
            if (OperationProgressChanged != null) OperationProgressChanged(sender, e);
        }

        internal void RaiseOnOperationCompleted(object sender, _IAMViewXEvents_OperationCompletedEvent e)
        {
            if (OperationCompleted != null) OperationCompleted(sender, e);
        }

        /// <summary>
        /// The doubled name comes from the control's event OnDropFile with the RaiseOn prefix in
        /// front of it.
        /// </summary>
        internal void RaiseOnOnDropFile(object sender, _IAMViewXEvents_OnDropFileEvent e)
        {
            if (OnDropFile != null) OnDropFile(sender, e);
        }

        internal void RaiseOnViewChanged(object sender, EventArgs e)
        {
            if (ViewChanged != null) ViewChanged(sender, e);
        }

        internal void RaiseOnChangeCmdInfo(object sender, _IAMViewXEvents_ChangeCmdInfoEvent e)
        {
            if (ChangeCmdInfo != null) ChangeCmdInfo(sender, e);
        }

        /// <summary>
        /// BeforeContextMenu carries an event object, while the matching AfterContextMenu carries
        /// only EventArgs.
        /// </summary>
        internal void RaiseOnBeforeContextMenu(object sender, _IAMViewXEvents_BeforeContextMenuEvent e)
        {
            if (BeforeContextMenu != null) BeforeContextMenu(sender, e);
        }

        internal void RaiseOnAfterContextMenu(object sender, EventArgs e)
        {
            if (AfterContextMenu != null) AfterContextMenu(sender, e);
        }

        /// <summary>
        /// The HotSpotEditModeStart, HotSpotEditModeStop and HotSpotGetLinkInfo events are
        /// forwarded one by one, each with its own event class.
        /// </summary>
        internal void RaiseOnHotSpotEditModeStart(object sender, _IAMViewXEvents_HotSpotEditModeStartEvent e)
        {
            if (HotSpotEditModeStart != null) HotSpotEditModeStart(sender, e);
        }

        internal void RaiseOnHotSpotEditModeStop(object sender, _IAMViewXEvents_HotSpotEditModeStopEvent e)
        {
            if (HotSpotEditModeStop != null) HotSpotEditModeStop(sender, e);
        }

        internal void RaiseOnHotSpotGetLinkInfo(object sender, _IAMViewXEvents_HotSpotGetLinkInfoEvent e)
        {
            if (HotSpotGetLinkInfo != null) HotSpotGetLinkInfo(sender, e);
        }

        internal void RaiseOnOnClick(object sender, _IAMViewXEvents_OnClickEvent e)
        {
            if (OnClick != null) OnClick(sender, e);
        }

        /// <summary>
        /// Forwards ReadyStateChange with the control's event object unchanged.
        /// </summary>
        internal void RaiseOnReadyStateChange(object sender, _IAMViewXEvents_ReadyStateChangeEvent e)
        {
            if (ReadyStateChange != null) ReadyStateChange(sender, e);
        }

        /// <summary>
        /// The last of the six RaiseOn methods that take only EventArgs.
        /// </summary>
        internal void RaiseOnDblClick(object sender, EventArgs e)
        {
            if (DblClick != null) DblClick(sender, e);
        }
    }
}
