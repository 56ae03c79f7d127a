/*
 * Turns callbacks from a native COM event source into .NET events on an AxAMViewX control. Each
 * callback that has arguments copies them into a small event-data object with public fields, and
 * each callback without arguments uses a new EventArgs. The multicaster implements _IAMViewXEvents
 * and hands that object, with the parent control as sender, to the matching RaiseOn method on the
 * parent. For each ref parameter, the incoming value goes into the event object, handlers run, and
 * the field is then written back to the ref argument, so handlers can answer the native caller.
 */
namespace AxFenveTor.IxvoRa.Interop.AMViewX2Ex
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
    using FenveTor.IxvoRa.Interop.AMViewX2Ex;
	

	#region _IAMViewXEvents_EventArgs
    /// <summary>
    ///    _IAMViewXEvent_SubFileOperationEvent
    /// </summary>
    public class _IAMViewXEvents_SubFileOperationEvent
    {
        /// <summary>
        /// These fields are public and only the constructor sets them. SubFileOperation never reads
        /// them after raising, so a handler that edits this object does not change what the native
        /// caller sees.
        /// </summary>
        public string bsFileName;
        public int lFlag;

        /// <summary>
        /// Stores both arguments as given, with no null or empty checks. Every event-data
        /// constructor here follows this pattern of plain assignment.
        /// </summary>
        public _IAMViewXEvents_SubFileOperationEvent(string bsFileName, int lFlag)
        {
            this.bsFileName = bsFileName;
            this.lFlag = lFlag;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_HelpGenerateEvent
    /// </summary>
    public class _IAMViewXEvents_HelpGenerateEvent
    {
        public string bsTopic;
        /// <summary>
        /// Unlike most fields here, this value goes both ways. HelpGenerate reads it back after the
        /// raise and writes it into the native ref argument, so a number a handler assigns here is
        /// what the native side receives.
        /// </summary>
        public int pfHandled;

        public _IAMViewXEvents_HelpGenerateEvent(string bsTopic, int pfHandled)
        {
            this.bsTopic = bsTopic;
            this.pfHandled = pfHandled;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_FormatDetectedEvent
    /// </summary>
    public class _IAMViewXEvents_FormatDetectedEvent
    {
        public string bsFileName;
        /// <summary>
        /// All three values are strings, so the constructor's parameter order (file name, format
        /// info, file id) must match the call in FormatDetected. A swapped pair would compile and
        /// silently mix up the fields.
        /// </summary>
        public string bsFormatInfo;
        public string bsFileID;

        public _IAMViewXEvents_FormatDetectedEvent(string bsFileName, string bsFormatInfo, string bsFileID)
        {
            this.bsFileName = bsFileName;
            this.bsFormatInfo = bsFormatInfo;
            this.bsFileID = bsFileID;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_RedlineEditModeStartEvent
    /// </summary>
    public class _IAMViewXEvents_RedlineEditModeStartEvent
    {
        public string bsRedID;
        /// <summary>
        /// RedlineEditModeStart copies this field back into its ref argument. For example, if the
        /// native caller passes 1 and a handler sets 0, the caller gets 0. If handlers leave it
        /// alone, the original 1 goes back.
        /// </summary>
        public int fAllowed;

        public _IAMViewXEvents_RedlineEditModeStartEvent(string bsRedID, int fAllowed)
        {
            this.bsRedID = bsRedID;
            this.fAllowed = fAllowed;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_RedlineEditModeStopEvent
    /// </summary>
    public class _IAMViewXEvents_RedlineEditModeStopEvent
    {
        public string bsRedID;
        /// <summary>
        /// This result is only reported. RedlineEditModeStop does not copy it back, so changing it
        /// in a handler has no effect outside this object.
        /// </summary>
        public int lResult;

        public _IAMViewXEvents_RedlineEditModeStopEvent(string bsRedID, int lResult)
        {
            this.bsRedID = bsRedID;
            this.lResult = lResult;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_FileClosedEvent
    /// </summary>
    public class _IAMViewXEvents_FileClosedEvent
    {
        public string bsFileName;
        public string bsFileID;
        /// <summary>
        /// All four fields are strings, stored in the order FileClosed passes them: file name, file
        /// id, redlines, red id. Reordering arguments at either end would compile without error.
        /// </summary>
        public string bsRedlines;
        public string bsRedID;

        public _IAMViewXEvents_FileClosedEvent(string bsFileName, string bsFileID, string bsRedlines, string bsRedID)
        {
            this.bsFileName = bsFileName;
            this.bsFileID = bsFileID;
            this.bsRedlines = bsRedlines;
            this.bsRedID = bsRedID;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_BeforePrintEvent
    /// </summary>
    public class _IAMViewXEvents_BeforePrintEvent
    {
        /// <summary>
        /// Of this class's five fields, only this one is copied back, by BeforePrint. For example,
        /// native passes false, a handler sets true, and the native caller then sees true. The
        /// other fields are input only.
        /// </summary>
        public bool pfCancel;
        public string bsFileName;
        public int lFlags;
        public string bsFormatInfo;
        public string bsFileID;

        /// <summary>
        /// The cancel flag comes first here, matching the order of the callback's own parameters,
        /// so the two lists line up one to one.
        /// </summary>
        public _IAMViewXEvents_BeforePrintEvent(bool pfCancel, string bsFileName, int lFlags, string bsFormatInfo, string bsFileID)
        {
            this.pfCancel = pfCancel;
            this.bsFileName = bsFileName;
            this.lFlags = lFlags;
            this.bsFormatInfo = bsFormatInfo;
            this.bsFileID = bsFileID;
        }
    }


    /// <summary>
    ///    _IAMViewXEvent_PrintCompletedEvent
    /// </summary>
    public class _IAMViewXEvents_PrintCompletedEvent
    {
        public string bsFileName;
        public int lFlags;
        public string bsFormatInfo;
        public string bsFileID;

        public _IAMViewXEvents_PrintCompletedEvent(string bsFileName, int lFlags, string bsFormatInfo, string bsFileID)
        {
            this.bsFileName = bsFileName;
            this.lFlags = lFlags;
            this.bsFormatInfo = bsFormatInfo;
            this.bsFileID = bsFileID;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_ThumbnailReady2Event
    /// </summary>
    public class _IAMViewXEvents_ThumbnailReady2Event
    {
        /// <summary>
        /// Carries a file id with the status, whereas the ThumbnailReady callback passes only a
        /// status.
        /// </summary>
        public string bsFileID;
        public int lStatus;

        public _IAMViewXEvents_ThumbnailReady2Event(string bsFileID, int lStatus)
        {
            this.bsFileID = bsFileID;
            this.lStatus = lStatus;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_PrintProgressChangedEvent
    /// </summary>
    public class _IAMViewXEvents_PrintProgressChangedEvent
    {
        public string bsFileName;
        public string bsFileID;
        /// <summary>
        /// The percentage is stored as received. Nothing here clamps it to a 0 to 100 range.
        /// </summary>
        public int lPercent;

        public _IAMViewXEvents_PrintProgressChangedEvent(string bsFileName, string bsFileID, int lPercent)
        {
            this.bsFileName = bsFileName;
            this.bsFileID = bsFileID;
            this.lPercent = lPercent;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_OperationProgressChangedEvent
    /// </summary>
    public class _IAMViewXEvents_OperationProgressChangedEvent
    {
        public int lOperation;
        public int lPercent;
        public string bsFileName;
        public string bsFileID;
        /// <summary>
        /// OperationProgressChanged copies this back into its ref argument once handlers return. A
        /// handler that sets it to true during a progress report therefore hands true to the native
        /// operation.
        /// </summary>
        public bool pvbCancel;

        public _IAMViewXEvents_OperationProgressChangedEvent(int lOperation, int lPercent, string bsFileName, string bsFileID, bool pvbCancel)
        {
            this.lOperation = lOperation;
            this.lPercent = lPercent;
            this.bsFileName = bsFileName;
            this.bsFileID = bsFileID;
            this.pvbCancel = pvbCancel;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_OperationCompletedEvent
    /// </summary>
    public class _IAMViewXEvents_OperationCompletedEvent
    {
        public int lOperation;
        public int lStatus;
        public string bsFileName;
        public int lFlags;
        public string bsFormatInfo;
        public string bsFileID;
        /// <summary>
        /// Holds whatever error-info reference the native side passed, possibly null. Nothing in
        /// this class inspects it.
        /// </summary>
        public IErrorInfo pErrInfo;

        public _IAMViewXEvents_OperationCompletedEvent(int lOperation, int lStatus, string bsFileName, int lFlags, string bsFormatInfo, string bsFileID, IErrorInfo pErrInfo)
        {
            this.lOperation = lOperation;
            this.lStatus = lStatus;
            this.bsFileName = bsFileName;
            this.lFlags = lFlags;
            this.bsFormatInfo = bsFormatInfo;
            this.bsFileID = bsFileID;
            this.pErrInfo = pErrInfo;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_OnDropFileEvent
    /// </summary>
    public class _IAMViewXEvents_OnDropFileEvent
    {
        public string bsFileName;
        /// <summary>
        /// An int flag that goes both ways. OnDropFile writes the field back into its ref argument
        /// after raising, so the value a handler leaves here is what the native caller reads.
        /// </summary>
        public int plCancel;

        public _IAMViewXEvents_OnDropFileEvent(string bsFileName, int plCancel)
        {
            this.bsFileName = bsFileName;
            this.plCancel = plCancel;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_ChangeCmdInfoEvent
    /// </summary>
    public class _IAMViewXEvents_ChangeCmdInfoEvent
    {
        /// <summary>
        /// Holds the command-info reference as received. ChangeCmdInfo does not copy anything back.
        /// </summary>
        public ICommandInfo pCommandInfo;

        public _IAMViewXEvents_ChangeCmdInfoEvent(ICommandInfo pCommandInfo)
        {
            this.pCommandInfo = pCommandInfo;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_BeforeContextMenuEvent
    /// </summary>
    public class _IAMViewXEvents_BeforeContextMenuEvent
    {
        /// <summary>
        /// BeforeContextMenu copies this flag back. For example, it arrives true, a handler sets it
        /// false, and the native caller receives false.
        /// </summary>
        public bool pvbAllowed;

        public _IAMViewXEvents_BeforeContextMenuEvent(bool pvbAllowed)
        {
            this.pvbAllowed = pvbAllowed;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_HotSpotEditModeStopEvent
    /// </summary>
    public class _IAMViewXEvents_HotSpotEditModeStopEvent
    {
        public string bsRedID;
        /// <summary>
        /// Named bstrFileName here, while the other classes use bsFileName, so code reading the
        /// file name must use the name this class declares.
        /// </summary>
        public string bstrFileName;
        public int lResult;

        public _IAMViewXEvents_HotSpotEditModeStopEvent(string bsRedID, string bstrFileName, int lResult)
        {
            this.bsRedID = bsRedID;
            this.bstrFileName = bstrFileName;
            this.lResult = lResult;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_HotSpotGetLinkInfoEvent
    /// </summary>
    public class _IAMViewXEvents_HotSpotGetLinkInfoEvent
    {
        /// <summary>
        /// Goes both ways as an object reference. A handler may replace it entirely, and
        /// HotSpotGetLinkInfo assigns whatever the field holds afterwards, null included, back to
        /// the caller's ref argument.
        /// </summary>
        public object pvarInfo;

        public _IAMViewXEvents_HotSpotGetLinkInfoEvent(object pvarInfo)
        {
            this.pvarInfo = pvarInfo;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_OnClickEvent
    /// </summary>
    public class _IAMViewXEvents_OnClickEvent
    {
        /// <summary>
        /// The button value is stored raw; nothing here interprets it.
        /// </summary>
        public int lButton;

        public _IAMViewXEvents_OnClickEvent(int lButton)
        {
            this.lButton = lButton;
        }
    }

    /// <summary>
    ///    _IAMViewXEvent_ReadyStateChangeEvent
    /// </summary>
    public class _IAMViewXEvents_ReadyStateChangeEvent
    {
        /// <summary>
        /// The new state value is stored raw; nothing here interprets or range-checks it.
        /// </summary>
        public int lNewState;

        public _IAMViewXEvents_ReadyStateChangeEvent(int lNewState)
        {
            this.lNewState = lNewState;
        }
    }
    #endregion    

	/// <summary>
	///    Helper class that wraps a native COM event interface into a .NET event
	///    model interface.  The native COM event interface extends the IUnknown
	///    interface.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxAMViewXEventMulticaster : _IAMViewXEvents
	{
		/// <summary>
		/// Set once by the constructor. Every callback uses it both as the object whose RaiseOn
		/// method is called and as the sender argument.
		/// </summary>
		private AxAMViewX parent;

		/// <summary>
		/// The constructor does not check parent for null. A null parent shows up only when the
		/// first callback runs, as a NullReferenceException at its raise call.
		/// </summary>
		public AxAMViewXEventMulticaster(AxAMViewX parent)
		{
			this.parent = parent;
		}
		
		/// <summary>
        ///    SubFileOperation
		/// </summary>
        public virtual void SubFileOperation(string bsFileName, int lFlag)
        {
            // Every callback builds a fresh event object, so handlers of one notification never
            // see data left over from another.
            _IAMViewXEvents_SubFileOperationEvent e = 
                new _IAMViewXEvents_SubFileOperationEvent(bsFileName, lFlag);

			// The parent is passed as sender, so subscribers see the control, not this
			// multicaster, as the source.
			parent.RaiseOnSubFileOperation(parent, e);
        }

		/// <summary>
        ///    HelpGenerate
		/// </summary>
        public virtual void HelpGenerate(string bsTopic, ref int pfHandled)
        {
            _IAMViewXEvents_HelpGenerateEvent e = 
                new _IAMViewXEvents_HelpGenerateEvent(bsTopic, pfHandled);

			// Handlers run here and may assign e.pfHandled. The copy-back must come after this
			// call; placed earlier, it would return the original value and lose the handler's
			// answer.
			parent.RaiseOnHelpGenerate(parent, e);
            // Writes the possibly changed value into the native ref argument. This is the only way
            // a help handler's answer reaches the caller.
            pfHandled = e.pfHandled;
        }

		/// <summary>
        ///    DataPathChange
		/// </summary>
        public virtual void DataPathChange()
        {
            // Argument-less callbacks allocate a new EventArgs each time. It carries no data; only
            // the choice of RaiseOn method tells the events apart.
            System.EventArgs e = 
                new System.EventArgs();

			parent.RaiseOnDataPathChange(parent, e);
        }

		/// <summary>
        ///    FormatDetected
		/// </summary>
        public virtual void FormatDetected(string bsFileName, string bsFormatInfo, string bsFileID)
        {
            _IAMViewXEvents_FormatDetectedEvent e = 
                new _IAMViewXEvents_FormatDetectedEvent(bsFileName, bsFormatInfo, bsFileID);

			// Only passes values on; there is no ref argument, so nothing comes back.
			parent.RaiseOnFormatDetected(parent, e);
        }

		/// <summary>
        ///    RedlineEditModeStart
		/// </summary>
        public virtual void RedlineEditModeStart(string bsRedID, ref int fAllowed)
        {
            _IAMViewXEvents_RedlineEditModeStartEvent e = 
                new _IAMViewXEvents_RedlineEditModeStartEvent(bsRedID, fAllowed);

			parent.RaiseOnRedlineEditModeStart(parent, e);
            // Returns the handler's decision to the native caller. Without this line, the ref
            // argument would keep its incoming value whatever the handlers did.
            fAllowed = e.fAllowed;
        }

		/// <summary>
        ///    RedlineEditModeStop
		/// </summary>
        public virtual void RedlineEditModeStop(string bsRedID, int lResult)
        {
            _IAMViewXEvents_RedlineEditModeStopEvent e = 
                new _IAMViewXEvents_RedlineEditModeStopEvent(bsRedID, lResult);

			// The result is passed along only, in contrast to the start callback, which returns a
			// decision.
			parent.RaiseOnRedlineEditModeStop(parent, e);
        }

		/// <summary>
        ///    FileClosed
		/// </summary>
        public virtual void FileClosed(string bsFileName, string bsFileID, string bsRedlines, string bsRedID)
        {
            _IAMViewXEvents_FileClosedEvent e = 
                new _IAMViewXEvents_FileClosedEvent(bsFileName, bsFileID, bsRedlines, bsRedID);

			parent.RaiseOnFileClosed(parent, e);
        }

		/// <summary>
        ///    BeforePrint
		/// </summary>
        public virtual void BeforePrint(ref bool pfCancel, string bsFileName, int lFlags, string bsFormatInfo, string bsFileID)
        {
            _IAMViewXEvents_BeforePrintEvent e = 
                new _IAMViewXEvents_BeforePrintEvent(pfCancel, bsFileName, lFlags, bsFormatInfo, bsFileID);

			parent.RaiseOnBeforePrint(parent, e);
            // Returns the cancel flag to the native caller after every handler attached through
            // the parent has had the chance to set it.
            pfCancel = e.pfCancel;
        }

		/// <summary>
        ///    BeforePreview
		/// </summary>
        public virtual void BeforePreview(ref bool pfCancel, string bsFileName, int lFlags, string bsFormatInfo, string bsFileID)
        {
            _IAMViewXEvents_BeforePreviewEvent e = 
                new _IAMViewXEvents_BeforePreviewEvent(pfCancel, bsFileName, lFlags, bsFormatInfo, bsFileID);

			parent.RaiseOnBeforePreview(parent, e);
            // Same round trip as BeforePrint: pfCancel is placed in the event object, handlers may
            // change it, and the final value is written back.
            pfCancel = e.pfCancel;
        }

		/// <summary>
        ///    ThumbnailReady
		/// </summary>
        public virtual void ThumbnailReady(int lStatus)
        {
            // This callback and the next two pass only a status value into their event objects and
            // return nothing.
            _IAMViewXEvents_ThumbnailReadyEvent e = 
                new _IAMViewXEvents_ThumbnailReadyEvent(lStatus);

			parent.RaiseOnThumbnailReady(parent, e);
        }

		/// <summary>
        ///    MetafileReady
		/// </summary>
        public virtual void MetafileReady(int lStatus)
        {
            _IAMViewXEvents_MetafileReadyEvent e = 
                new _IAMViewXEvents_MetafileReadyEvent(lStatus);

			parent.RaiseOnMetafileReady(parent, e);
        }

		/// <summary>
        ///    ClipboardReady
		/// </summary>
        public virtual void ClipboardReady(int lStatus)
        {
            _IAMViewXEvents_ClipboardReadyEvent e = 
                new _IAMViewXEvents_ClipboardReadyEvent(lStatus);

			parent.RaiseOnClipboardReady(parent, e);
        }

		/// <summary>
        ///    ProgressChanged
		/// </summary>
        public virtual void ProgressChanged(int lPercent)
        {
            _IAMViewXEvents_ProgressChangedEvent e = 
                new _IAMViewXEvents_ProgressChangedEvent(lPercent);

			parent.RaiseOnProgressChanged(parent, e);
        }

		/// <summary>
        ///    ClickOld
		/// </summary>
        public virtual void ClickOld()
        {
            System.EventArgs e = 
                new System.EventArgs();

			// Raises a separate event from OnClick and DblClick, so subscribers to one of those do
			// not receive this notification.
			parent.RaiseOnClickOld(parent, e);
        }

		/// <summary>
        ///    DblClickOld
		/// </summary>
        public virtual void DblClickOld()
        {
            System.EventArgs e = 
                new System.EventArgs();

			parent.RaiseOnDblClickOld(parent, e);
        }

		/// <summary>
        ///    PrintCompleted
		/// </summary>
        public virtual void PrintCompleted(string bsFileName, int lFlags, string bsFormatInfo, string bsFileID)
        {
            _IAMViewXEvents_PrintCompletedEvent e = 
                new _IAMViewXEvents_PrintCompletedEvent(bsFileName, lFlags, bsFormatInfo, bsFileID);

			parent.RaiseOnPrintCompleted(parent, e);
        }

		/// <summary>
        ///    ThumbnailReady2
		/// </summary>
        public virtual void ThumbnailReady2(string bsFileID, int lStatus)
        {
            _IAMViewXEvents_ThumbnailReady2Event e = 
                new _IAMViewXEvents_ThumbnailReady2Event(bsFileID, lStatus);

			parent.RaiseOnThumbnailReady2(parent, e);
        }

		/// <summary>
        ///    PrintProgressChanged
		/// </summary>
        public virtual void PrintProgressChanged(string bsFileName, string bsFileID, int lPercent)
        {
            _IAMViewXEvents_PrintProgressChangedEvent e = 
                new _IAMViewXEvents_PrintProgressChangedEvent(bsFileName, bsFileID, lPercent);

			// Passes the file name, file id and percentage straight through, with no range checks.
			parent.RaiseOnPrintProgressChanged(parent, e);
        }

		/// <summary>
        ///    ThumbnailProgressChanged
		/// </summary>
        public virtual void ThumbnailProgressChanged(string bsFileName, string bsFileID, int lPercent)
        {
            _IAMViewXEvents_ThumbnailProgressChangedEvent e = 
                new _IAMViewXEvents_ThumbnailProgressChangedEvent(bsFileName, bsFileID, lPercent);

			parent.RaiseOnThumbnailProgressChanged(parent, e);
        }

		/// <summary>
        ///    ViewCompleted
		/// </summary>
        public virtual void ViewCompleted(string bsFileName, int lFlags, string bsFormatInfo, string bsFileID)
        {
            _IAMViewXEvents_ViewCompletedEvent e = 
                new _IAMViewXEvents_ViewCompletedEvent(bsFileName, lFlags, bsFormatInfo, bsFileID);

			parent.RaiseOnViewCompleted(parent, e);
        }

		/// <summary>
        ///    PreviewCompleted
		/// </summary>
        public virtual void PreviewCompleted(string bsFileName, int lFlags, string bsFormatInfo, string bsFileID)
        {
            _IAMViewXEvents_PreviewCompletedEvent e = 
                new _IAMViewXEvents_PreviewCompletedEvent(bsFileName, lFlags, bsFormatInfo, bsFileID);

			parent.RaiseOnPreviewCompleted(parent, e);
        }

		/// <summary>
        ///    OperationProgressChanged
		/// </summary>
        public virtual void OperationProgressChanged(int lOperation, int lPercent, string bsFileName, string bsFileID, ref bool pvbCancel)
        {
            _IAMViewXEvents_OperationProgressChangedEvent e = 
                new _IAMViewXEvents_OperationProgressChangedEvent(lOperation, lPercent, bsFileName, bsFileID, pvbCancel);

			parent.RaiseOnOperationProgressChanged(parent, e);
            // Copies the cancel choice back into the native ref argument after handlers run. For
            // example, false in plus a handler setting true gives true out.
            pvbCancel = e.pvbCancel;
        }

		/// <summary>
        ///    OperationCompleted
		/// </summary>
        public virtual void OperationCompleted(int lOperation, int lStatus, string bsFileName, int lFlags, string bsFormatInfo, string bsFileID, IErrorInfo pErrInfo)
        {
            _IAMViewXEvents_OperationCompletedEvent e = 
                new _IAMViewXEvents_OperationCompletedEvent(lOperation, lStatus, bsFileName, lFlags, bsFormatInfo, bsFileID, pErrInfo);

			// The error-info reference goes to handlers unchanged, and nothing is returned to the
			// native side.
			parent.RaiseOnOperationCompleted(parent, e);
        }

		/// <summary>
        ///    OnDropFile
		/// </summary>
        public virtual void OnDropFile(string bsFileName, ref int plCancel)
        {
            _IAMViewXEvents_OnDropFileEvent e = 
                new _IAMViewXEvents_OnDropFileEvent(bsFileName, plCancel);

			parent.RaiseOnOnDropFile(parent, e);
            // Writes the handler's cancel value back into plCancel. Left unchanged by handlers,
            // the caller gets its own value back.
            plCancel = e.plCancel;
        }

		/// <summary>
        ///    ViewChanged
		/// </summary>
        public virtual void ViewChanged()
        {
            System.EventArgs e = 
                new System.EventArgs();

			parent.RaiseOnViewChanged(parent, e);
        }

		/// <summary>
        ///    ChangeCmdInfo
		/// </summary>
        public virtual void ChangeCmdInfo(ICommandInfo pCommandInfo)
        {
            _IAMViewXEvents_ChangeCmdInfoEvent e = 
                new _IAMViewXEvents_ChangeCmdInfoEvent(pCommandInfo);

			// The command-info object is passed through as received. Any changes a handler makes
			// act on that same object, not on a copy made here.
			parent.RaiseOnChangeCmdInfo(parent, e);
        }

		/// <summary>
        ///    BeforeContextMenu
		/// </summary>
        public virtual void BeforeContextMenu(ref bool pvbAllowed)
        {
            _IAMViewXEvents_BeforeContextMenuEvent e = 
                new _IAMViewXEvents_BeforeContextMenuEvent(pvbAllowed);

			parent.RaiseOnBeforeContextMenu(parent, e);
            // Returns the allowed flag so the native side learns whether handlers let the context
            // menu proceed.
            pvbAllowed = e.pvbAllowed;
        }

		/// <summary>
        ///    AfterContextMenu
		/// </summary>
        public virtual void AfterContextMenu()
        {
            System.EventArgs e = 
                new System.EventArgs();

			// Paired with BeforeContextMenu but carries no data and returns nothing.
			parent.RaiseOnAfterContextMenu(parent, e);
        }

		/// <summary>
        ///    HotSpotEditModeStart
		/// </summary>
        public virtual void HotSpotEditModeStart(string bsRedID, ref int fAllowed)
        {
            _IAMViewXEvents_HotSpotEditModeStartEvent e = 
                new _IAMViewXEvents_HotSpotEditModeStartEvent(bsRedID, fAllowed);

			parent.RaiseOnHotSpotEditModeStart(parent, e);
            // Same pattern as the redline start callback: fAllowed goes out in the event object
            // and comes back through the ref argument.
            fAllowed = e.fAllowed;
        }

		/// <summary>
        ///    HotSpotEditModeStop
		/// </summary>
        public virtual void HotSpotEditModeStop(string bsRedID, string bstrFileName, int lResult)
        {
            _IAMViewXEvents_HotSpotEditModeStopEvent e = 
                new _IAMViewXEvents_HotSpotEditModeStopEvent(bsRedID, bstrFileName, lResult);

			parent.RaiseOnHotSpotEditModeStop(parent, e);
        }

		/// <summary>
        ///    HotSpotGetLinkInfo
		/// </summary>
        public virtual void HotSpotGetLinkInfo(ref object pvarInfo)
        {
            _IAMViewXEvents_HotSpotGetLinkInfoEvent e = 
                new _IAMViewXEvents_HotSpotGetLinkInfoEvent(pvarInfo);

			parent.RaiseOnHotSpotGetLinkInfo(parent, e);
            // Writes back whatever object the handlers left in the field, which can differ from
            // the one that came in, or be null.
            pvarInfo = e.pvarInfo;
        }

		/// <summary>
        ///    OnClick
		/// </summary>
        public virtual void OnClick(int lButton)
        {
            _IAMViewXEvents_OnClickEvent e = 
                new _IAMViewXEvents_OnClickEvent(lButton);

			// The button value travels unchanged to RaiseOnOnClick. This is the only click
			// callback here that carries an argument.
			parent.RaiseOnOnClick(parent, e);
        }

		/// <summary>
        ///    ReadyStateChange
		/// </summary>
        public virtual void ReadyStateChange(int lNewState)
        {
            _IAMViewXEvents_ReadyStateChangeEvent e = 
                new _IAMViewXEvents_ReadyStateChangeEvent(lNewState);

			// The ready-state value is handed on as an int without any check.
			parent.RaiseOnReadyStateChange(parent, e);
        }

		/// <summary>
        ///    DblClick
		/// </summary>
        public virtual void DblClick()
        {
            System.EventArgs e = 
                new System.EventArgs();

			// Raises through RaiseOnDblClick, which is separate from RaiseOnDblClickOld, so the
			// two double-click notifications reach different subscribers.
			parent.RaiseOnDblClick(parent, e);
        }

	} // End of Event Multicaster

} // End of root namespace
