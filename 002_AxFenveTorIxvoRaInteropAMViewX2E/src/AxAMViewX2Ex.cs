/*
 * Defines plain argument-holder classes for events from two sources, one named for a compare
 * interface and one for a view interface, plus the delegate types that handlers of those events
 * must match. Each holder class only copies its constructor parameters into public fields of the
 * same names, with no checks or logic, so null strings and any integer values pass through
 * unchanged. Every delegate takes the sending object and one holder, so code raising an event
 * builds the holder first and then invokes the handlers with it. Because holders are reference
 * types with writable fields, a value a handler assigns stays visible to the raiser after the call
 * returns.
 */
namespace AxFenveTor.IxvoRa.Interop.AMViewX2Ex {
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using System.Runtime.InteropServices;
    
    
    public class _IAMCompareEvents_HelpGenerateEvent {
        public string bsTopic;
        /// <summary>
        /// Stored as an int rather than a bool, so zero, one or any other integer is kept as given;
        /// nothing here gives particular values a meaning.
        /// </summary>
        public int pfHandled;
        public _IAMCompareEvents_HelpGenerateEvent(string bsTopic, int pfHandled) {
            this.bsTopic = bsTopic;
            this.pfHandled = pfHandled;
        }
    }
    
    /// <summary>
    /// Left and right browse clicks carry the same single field but are separate types, so the
    /// delegates for each accept only their own class and a handler written for one cannot be bound
    /// to the other.
    /// </summary>
    public class _IAMCompareEvents_LeftBrowseButtonClickedEvent {
        public int pfHandled;
        public _IAMCompareEvents_LeftBrowseButtonClickedEvent(int pfHandled) {
            this.pfHandled = pfHandled;
        }
    }
    
    public class _IAMCompareEvents_RightBrowseButtonClickedEvent {
        public int pfHandled;
        public _IAMCompareEvents_RightBrowseButtonClickedEvent(int pfHandled) {
            this.pfHandled = pfHandled;
        }
    }
    
    /// <summary>
    /// lStatus is copied without any range check, so callers get exactly the integer the raiser
    /// passed in.
    /// </summary>
    public class _IAMCompareEvents_CompareCompletedEvent {
        public int lStatus;
        public _IAMCompareEvents_CompareCompletedEvent(int lStatus) {
            this.lStatus = lStatus;
        }
    }
    
    public class _IAMCompareEvents_SubFileOperationEvent {
        public string bsFileName;
        public int lFlag;
        public int lSource;
        /// <summary>
        /// lFlag and lSource are both int, so swapping them at a call site still compiles; the
        /// parameter order bsFileName, lFlag, lSource decides which field gets which value.
        /// </summary>
        public _IAMCompareEvents_SubFileOperationEvent(string bsFileName, int lFlag, int lSource) {
            this.bsFileName = bsFileName;
            this.lFlag = lFlag;
            this.lSource = lSource;
        }
    }
    
    public class _IAMCompareEvents_BeforeContextMenuEvent {
        /// <summary>
        /// The only bool field among the compare holders; a handler can overwrite it, and the
        /// raiser reads the new value from the same object.
        /// </summary>
        public bool pvbAllowed;
        public _IAMCompareEvents_BeforeContextMenuEvent(bool pvbAllowed) {
            this.pvbAllowed = pvbAllowed;
        }
    }
    
    /// <summary>
    /// Has the same shape as the class below it, but as a distinct type it needs its own delegate,
    /// so a pane change in progress and a finished pane change go to separate handlers.
    /// </summary>
    public class _IAMCompareEvents_ChangingActivePaneEvent {
        public int lActivePane;
        public _IAMCompareEvents_ChangingActivePaneEvent(int lActivePane) {
            this.lActivePane = lActivePane;
        }
    }
    
    public class _IAMCompareEvents_ChangeActivePaneEvent {
        public int lActivePane;
        public _IAMCompareEvents_ChangeActivePaneEvent(int lActivePane) {
            this.lActivePane = lActivePane;
        }
    }
    
    public class _IAMCompareEvents_ChangeCmdInfoEvent {
        /// <summary>
        /// Assigning an interface reference shares the object rather than copying it, so a handler
        /// calling into pCommandInfo reaches the same instance the raiser passed.
        /// </summary>
        public FenveTor.IxvoRa.Interop.AMViewX2Ex.ICommandInfo pCommandInfo;
        public _IAMCompareEvents_ChangeCmdInfoEvent(FenveTor.IxvoRa.Interop.AMViewX2Ex.ICommandInfo pCommandInfo) {
            this.pCommandInfo = pCommandInfo;
        }
    }
    
    public class _IAMCompareEvents_ViewCompletedEvent {
        public int lPaneID;
        public string bsFileName;
        public int lStatus;
        /// <summary>
        /// Two int parameters surround the string, so a call like new
        /// _IAMCompareEvents_ViewCompletedEvent(1, "a.dwg", 0) gives lPaneID 1 and lStatus 0, and
        /// swapping the ints would compile but store them in the wrong fields.
        /// </summary>
        public _IAMCompareEvents_ViewCompletedEvent(int lPaneID, string bsFileName, int lStatus) {
            this.lPaneID = lPaneID;
            this.bsFileName = bsFileName;
            this.lStatus = lStatus;
        }
    }
    
    public class _IAMCompareEvents_DataPathChangedEvent {
        public int lPaneID;
        public string bsFileNameNew;
        public string bsFileNameOld;
        /// <summary>
        /// Both names are strings, with the new one first; passing old before new compiles and
        /// silently fills bsFileNameNew with the old name.
        /// </summary>
        public _IAMCompareEvents_DataPathChangedEvent(int lPaneID, string bsFileNameNew, string bsFileNameOld) {
            this.lPaneID = lPaneID;
            this.bsFileNameNew = bsFileNameNew;
            this.bsFileNameOld = bsFileNameOld;
        }
    }
    
    public class _IAMCompareEvents_OnDropFileEvent {
        public string bsFileName;
        public int lPaneID;
        public int plCancel;
        /// <summary>
        /// lPaneID and plCancel are both int, so the order bsFileName, lPaneID, plCancel must be
        /// kept at every call site; plCancel is a writable field a handler can change before the
        /// raiser reads it back.
        /// </summary>
        public _IAMCompareEvents_OnDropFileEvent(string bsFileName, int lPaneID, int plCancel) {
            this.bsFileName = bsFileName;
            this.lPaneID = lPaneID;
            this.plCancel = plCancel;
        }
    }
    /// <summary>
    /// ComVisibleAttribute(false) keeps this delegate type hidden from COM, so only managed code
    /// sees and uses it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_BeforeContextMenuEventHandler(object sender, _IAMCompareEvents_BeforeContextMenuEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_ChangeActivePaneEventHandler(object sender, _IAMCompareEvents_ChangeActivePaneEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_ChangeCmdInfoEventHandler(object sender, _IAMCompareEvents_ChangeCmdInfoEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_ChangingActivePaneEventHandler(object sender, _IAMCompareEvents_ChangingActivePaneEvent e);
    
    /// <summary>
    /// Every compare-event holder is a class, so one method declared with (object, object)
    /// parameters can be attached to any of these delegates through reference-type parameter
    /// contravariance.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_CompareCompletedEventHandler(object sender, _IAMCompareEvents_CompareCompletedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_DataPathChangedEventHandler(object sender, _IAMCompareEvents_DataPathChangedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_HelpGenerateEventHandler(object sender, _IAMCompareEvents_HelpGenerateEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_LeftBrowseButtonClickedEventHandler(object sender, _IAMCompareEvents_LeftBrowseButtonClickedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_OnDropFileEventHandler(object sender, _IAMCompareEvents_OnDropFileEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_RightBrowseButtonClickedEventHandler(object sender, _IAMCompareEvents_RightBrowseButtonClickedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_SubFileOperationEventHandler(object sender, _IAMCompareEvents_SubFileOperationEvent e);
    
    /// <summary>
    /// The last delegate of the compare group; the delegates after it serve the view events and
    /// follow the same sender-plus-holder signature.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMCompareEvents_ViewCompletedEventHandler(object sender, _IAMCompareEvents_ViewCompletedEvent e);
    
    /// <summary>
    /// The view-event holders are named by their plain type names, without a namespace prefix, so
    /// they resolve inside this same namespace.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_BeforeContextMenuEventHandler(object sender, _IAMViewXEvents_BeforeContextMenuEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_BeforePreviewEventHandler(object sender, _IAMViewXEvents_BeforePreviewEvent e);
    
    /// <summary>
    /// BeforePrint and BeforePreview have separate delegates, so a handler attached to one is not
    /// called when the other fires.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_BeforePrintEventHandler(object sender, _IAMViewXEvents_BeforePrintEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_ChangeCmdInfoEventHandler(object sender, _IAMViewXEvents_ChangeCmdInfoEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_ClipboardReadyEventHandler(object sender, _IAMViewXEvents_ClipboardReadyEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_FileClosedEventHandler(object sender, _IAMViewXEvents_FileClosedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_FormatDetectedEventHandler(object sender, _IAMViewXEvents_FormatDetectedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_HelpGenerateEventHandler(object sender, _IAMViewXEvents_HelpGenerateEvent e);
    
    /// <summary>
    /// Start and stop of hotspot edit mode use two delegate types, so code that needs both must
    /// attach two handlers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_HotSpotEditModeStartEventHandler(object sender, _IAMViewXEvents_HotSpotEditModeStartEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_HotSpotEditModeStopEventHandler(object sender, _IAMViewXEvents_HotSpotEditModeStopEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_HotSpotGetLinkInfoEventHandler(object sender, _IAMViewXEvents_HotSpotGetLinkInfoEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_MetafileReadyEventHandler(object sender, _IAMViewXEvents_MetafileReadyEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_OnClickEventHandler(object sender, _IAMViewXEvents_OnClickEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_OnDropFileEventHandler(object sender, _IAMViewXEvents_OnDropFileEvent e);
    
    /// <summary>
    /// OperationCompleted and OperationProgressChanged are distinct types, so subscribing to
    /// progress does not deliver the completion event.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_OperationCompletedEventHandler(object sender, _IAMViewXEvents_OperationCompletedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_OperationProgressChangedEventHandler(object sender, _IAMViewXEvents_OperationProgressChangedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_PreviewCompletedEventHandler(object sender, _IAMViewXEvents_PreviewCompletedEvent e);
    
    /// <summary>
    /// Print completion has its own delegate, apart from PreviewCompleted above, even though both
    /// end an output step.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_PrintCompletedEventHandler(object sender, _IAMViewXEvents_PrintCompletedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_PrintProgressChangedEventHandler(object sender, _IAMViewXEvents_PrintProgressChangedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_ProgressChangedEventHandler(object sender, _IAMViewXEvents_ProgressChangedEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_ReadyStateChangeEventHandler(object sender, _IAMViewXEvents_ReadyStateChangeEvent e);
    
    /// <summary>
    /// Redline edit mode, like hotspot edit mode, splits start and stop into separate delegate
    /// types.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_RedlineEditModeStartEventHandler(object sender, _IAMViewXEvents_RedlineEditModeStartEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_RedlineEditModeStopEventHandler(object sender, _IAMViewXEvents_RedlineEditModeStopEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_SubFileOperationEventHandler(object sender, _IAMViewXEvents_SubFileOperationEvent e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_ThumbnailProgressChangedEventHandler(object sender, _IAMViewXEvents_ThumbnailProgressChangedEvent e);
    
    /// <summary>
    /// ThumbnailReady2 and ThumbnailReady below are different delegate types with different
    /// argument classes, so a handler for one does not receive the other.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_ThumbnailReady2EventHandler(object sender, _IAMViewXEvents_ThumbnailReady2Event e);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_ThumbnailReadyEventHandler(object sender, _IAMViewXEvents_ThumbnailReadyEvent e);
    
    /// <summary>
    /// Separate from the compare group's ViewCompleted delegate; its argument comes from the
    /// view-event set, not _IAMCompareEvents_ViewCompletedEvent.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IAMViewXEvents_ViewCompletedEventHandler(object sender, _IAMViewXEvents_ViewCompletedEvent e);
}
