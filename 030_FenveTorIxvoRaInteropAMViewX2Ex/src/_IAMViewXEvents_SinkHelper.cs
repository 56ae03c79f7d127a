#pragma warning disable 1591

namespace FenveTor.IxvoRa.Interop.AMViewX2Ex
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// FHidden marks the type as hidden in the type library, and ClassInterfaceType.None stops COM
    /// interop from generating a class interface, so COM callers reach this object only through the
    /// interfaces it implements, here _IAMViewXEvents.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IAMViewXEvents_SinkHelper : _IAMViewXEvents
    {

        /// <summary>
        /// Each event has its own public delegate field, and whatever delegate is assigned here
        /// decides what the matching method below calls. Assigning one handler or combining several
        /// with += both work. A field left null makes its event a no-op.
        /// </summary>
        public _IAMViewXEvents_SubFileOperationEventHandler m_SubFileOperationDelegate;

        public _IAMViewXEvents_HelpGenerateEventHandler m_HelpGenerateDelegate;

        public _IAMViewXEvents_DataPathChangeEventHandler m_DataPathChangeDelegate;

        public _IAMViewXEvents_FormatDetectedEventHandler m_FormatDetectedDelegate;

        public _IAMViewXEvents_RedlineEditModeStartEventHandler m_RedlineEditModeStartDelegate;

        public _IAMViewXEvents_RedlineEditModeStopEventHandler m_RedlineEditModeStopDelegate;

        public _IAMViewXEvents_FileClosedEventHandler m_FileClosedDelegate;

        public _IAMViewXEvents_BeforePrintEventHandler m_BeforePrintDelegate;

        public _IAMViewXEvents_BeforePreviewEventHandler m_BeforePreviewDelegate;

        public _IAMViewXEvents_ThumbnailReadyEventHandler m_ThumbnailReadyDelegate;

        public _IAMViewXEvents_MetafileReadyEventHandler m_MetafileReadyDelegate;

        public _IAMViewXEvents_ClipboardReadyEventHandler m_ClipboardReadyDelegate;

        public _IAMViewXEvents_ProgressChangedEventHandler m_ProgressChangedDelegate;

        public _IAMViewXEvents_ClickOldEventHandler m_ClickOldDelegate;

        public _IAMViewXEvents_DblClickOldEventHandler m_DblClickOldDelegate;

        public _IAMViewXEvents_PrintCompletedEventHandler m_PrintCompletedDelegate;

        public _IAMViewXEvents_ThumbnailReady2EventHandler m_ThumbnailReady2Delegate;

        public _IAMViewXEvents_PrintProgressChangedEventHandler m_PrintProgressChangedDelegate;

        public _IAMViewXEvents_ThumbnailProgressChangedEventHandler m_ThumbnailProgressChangedDelegate;

        public _IAMViewXEvents_ViewCompletedEventHandler m_ViewCompletedDelegate;

        public _IAMViewXEvents_PreviewCompletedEventHandler m_PreviewCompletedDelegate;

        public _IAMViewXEvents_OperationProgressChangedEventHandler m_OperationProgressChangedDelegate;

        public _IAMViewXEvents_OperationCompletedEventHandler m_OperationCompletedDelegate;

        public _IAMViewXEvents_OnDropFileEventHandler m_OnDropFileDelegate;

        public _IAMViewXEvents_ViewChangedEventHandler m_ViewChangedDelegate;

        public _IAMViewXEvents_ChangeCmdInfoEventHandler m_ChangeCmdInfoDelegate;

        public _IAMViewXEvents_BeforeContextMenuEventHandler m_BeforeContextMenuDelegate;

        public _IAMViewXEvents_AfterContextMenuEventHandler m_AfterContextMenuDelegate;

        public _IAMViewXEvents_HotSpotEditModeStartEventHandler m_HotSpotEditModeStartDelegate;

        public _IAMViewXEvents_HotSpotEditModeStopEventHandler m_HotSpotEditModeStopDelegate;

        public _IAMViewXEvents_HotSpotGetLinkInfoEventHandler m_HotSpotGetLinkInfoDelegate;

        public _IAMViewXEvents_OnClickEventHandler m_OnClickDelegate;

        public _IAMViewXEvents_ReadyStateChangeEventHandler m_ReadyStateChangeDelegate;

        public _IAMViewXEvents_DblClickEventHandler m_DblClickDelegate;
        /// <summary>
        /// Starts at 0, and none of the event methods read or change it, so it holds whatever value
        /// outside code assigns.
        /// </summary>
        public int m_dwCookie;
        public void SubFileOperation(string FileName, int StatusCode) {
            // Reading the field once into a local means the null check and the call use the same
            // delegate. Another thread clearing m_SubFileOperationDelegate between the two
            // therefore cannot cause a NullReferenceException, and every method below uses the
            // same pattern.
            _IAMViewXEvents_SubFileOperationEventHandler handler = this.m_SubFileOperationDelegate;
            if (handler != null) {
                handler(FileName, StatusCode);
            }
        }
        
        /// <summary>
        /// Cancel goes to the handler by reference, so its final value returns to the caller. With
        /// combined handlers each one sees what the previous one left: Cancel arrives as 0, the
        /// first sets 1, the second sees 1, and the caller gets 1 unless a later handler resets it.
        /// With no handler, Cancel returns as it came in.
        /// </summary>
        public void HelpGenerate(string FileName, ref int Cancel) {
            _IAMViewXEvents_HelpGenerateEventHandler handler = this.m_HelpGenerateDelegate;
            if (handler != null) {
                handler(FileName, ref Cancel);
            }
        }
        
        /// <summary>
        /// No arguments are passed, so the handler learns only that the event fired. Any exception
        /// it throws is not caught here and leaves this method.
        /// </summary>
        public void DataPathChange() {
            _IAMViewXEvents_DataPathChangeEventHandler handler = this.m_DataPathChangeDelegate;
            if (handler != null) {
                handler();
            }
        }
        
        public void FormatDetected(string FromFormat, string ToFormat, string FileName) {
            _IAMViewXEvents_FormatDetectedEventHandler handler = this.m_FormatDetectedDelegate;
            if (handler != null) {
                handler(FromFormat, ToFormat, FileName);
            }
        }
        
        /// <summary>
        /// Uses the same ref forwarding as HelpGenerate: whatever int the handlers leave in Cancel
        /// is what the caller reads back.
        /// </summary>
        public void RedlineEditModeStart(string FileName, ref int Cancel) {
            _IAMViewXEvents_RedlineEditModeStartEventHandler handler = this.m_RedlineEditModeStartDelegate;
            if (handler != null) {
                handler(FileName, ref Cancel);
            }
        }
        
        /// <summary>
        /// Saved is an int passed by value, so handlers can read it but cannot change what the
        /// caller holds.
        /// </summary>
        public void RedlineEditModeStop(string FileName, int Saved) {
            _IAMViewXEvents_RedlineEditModeStopEventHandler handler = this.m_RedlineEditModeStopDelegate;
            if (handler != null) {
                handler(FileName, Saved);
            }
        }
        
        /// <summary>
        /// All four strings, including null ones, are forwarded as received, with no check here.
        /// </summary>
        public void FileClosed(string FileName, string DstFile, string Errmsg1, string Errmsg2) {
            _IAMViewXEvents_FileClosedEventHandler handler = this.m_FileClosedDelegate;
            if (handler != null) {
                handler(FileName, DstFile, Errmsg1, Errmsg2);
            }
        }
        
        /// <summary>
        /// Here Cancel is a bool and comes first, while the other arguments go by value. A handler
        /// can therefore reach the caller only through Cancel: setting it to true leaves true in
        /// the caller's variable after this returns.
        /// </summary>
        public void BeforePrint(ref bool Cancel, string PrinterName, int CopyCount, string FileName, string DstFileName) {
            _IAMViewXEvents_BeforePrintEventHandler handler = this.m_BeforePrintDelegate;
            if (handler != null) {
                handler(ref Cancel, PrinterName, CopyCount, FileName, DstFileName);
            }
        }
        
        /// <summary>
        /// Takes the same argument list as BeforePrint but reads its own field, so a BeforePrint
        /// handler does not run for this event.
        /// </summary>
        public void BeforePreview(ref bool Cancel, string PrinterName, int CopyCount, string FileName, string DstFileName) {
            _IAMViewXEvents_BeforePreviewEventHandler handler = this.m_BeforePreviewDelegate;
            if (handler != null) {
                handler(ref Cancel, PrinterName, CopyCount, FileName, DstFileName);
            }
        }
        
        /// <summary>
        /// ThumbnailReady, MetafileReady and ClipboardReady share a single-int shape, but each
        /// reads a separate field.
        /// </summary>
        public void ThumbnailReady(int ErrorCode) {
            _IAMViewXEvents_ThumbnailReadyEventHandler handler = this.m_ThumbnailReadyDelegate;
            if (handler != null) {
                handler(ErrorCode);
            }
        }
        
        public void MetafileReady(int ErrorCode) {
            _IAMViewXEvents_MetafileReadyEventHandler handler = this.m_MetafileReadyDelegate;
            if (handler != null) {
                handler(ErrorCode);
            }
        }
        
        public void ClipboardReady(int ErrorCode) {
            _IAMViewXEvents_ClipboardReadyEventHandler handler = this.m_ClipboardReadyDelegate;
            if (handler != null) {
                handler(ErrorCode);
            }
        }
        
        /// <summary>
        /// The parameter keeps the name Precentage. Its value is forwarded with no range check, so
        /// a handler cannot rely on this method to keep it between 0 and 100.
        /// </summary>
        public void ProgressChanged(int Precentage) {
            _IAMViewXEvents_ProgressChangedEventHandler handler = this.m_ProgressChangedDelegate;
            if (handler != null) {
                handler(Precentage);
            }
        }
        
        /// <summary>
        /// ClickOld and DblClickOld carry no arguments, unlike OnClick, which passes an int button.
        /// </summary>
        public void ClickOld() {
            _IAMViewXEvents_ClickOldEventHandler handler = this.m_ClickOldDelegate;
            if (handler != null) {
                handler();
            }
        }
        
        public void DblClickOld() {
            _IAMViewXEvents_DblClickOldEventHandler handler = this.m_DblClickOldDelegate;
            if (handler != null) {
                handler();
            }
        }
        
        public void PrintCompleted(string FileName, int Errcode, string Errmsg1, string Errmsg2) {
            _IAMViewXEvents_PrintCompletedEventHandler handler = this.m_PrintCompletedDelegate;
            if (handler != null) {
                handler(FileName, Errcode, Errmsg1, Errmsg2);
            }
        }
        
        /// <summary>
        /// Differs from ThumbnailReady by also passing FileName, and it uses its own field, so a
        /// handler for one never runs for the other.
        /// </summary>
        public void ThumbnailReady2(string FileName, int ErrorCode) {
            _IAMViewXEvents_ThumbnailReady2EventHandler handler = this.m_ThumbnailReady2Delegate;
            if (handler != null) {
                handler(FileName, ErrorCode);
            }
        }
        
        /// <summary>
        /// Pages arrives as a string rather than a number and is passed on unparsed.
        /// </summary>
        public void PrintProgressChanged(string FileName, string Pages, int Percentage) {
            _IAMViewXEvents_PrintProgressChangedEventHandler handler = this.m_PrintProgressChangedDelegate;
            if (handler != null) {
                handler(FileName, Pages, Percentage);
            }
        }
        
        public void ThumbnailProgressChanged(string FileName, string Pages, int Percentage) {
            _IAMViewXEvents_ThumbnailProgressChangedEventHandler handler = this.m_ThumbnailProgressChangedDelegate;
            if (handler != null) {
                handler(FileName, Pages, Percentage);
            }
        }
        
        public void ViewCompleted(string FileName, int Errcode, string Errmsg1, string Errmsg2) {
            _IAMViewXEvents_ViewCompletedEventHandler handler = this.m_ViewCompletedDelegate;
            if (handler != null) {
                handler(FileName, Errcode, Errmsg1, Errmsg2);
            }
        }
        
        public void PreviewCompleted(string FileName, int Errcode, string Errmsg1, string Errmsg2) {
            _IAMViewXEvents_PreviewCompletedEventHandler handler = this.m_PreviewCompletedDelegate;
            if (handler != null) {
                handler(FileName, Errcode, Errmsg1, Errmsg2);
            }
        }
        
        /// <summary>
        /// Cancel is the last argument here and goes by reference. StartPage and EndPage are
        /// forwarded without any check of their order or range.
        /// </summary>
        public void OperationProgressChanged(int StartPage, int EndPage, string FileName, string SrcFile, ref bool Cancel) {
            _IAMViewXEvents_OperationProgressChangedEventHandler handler = this.m_OperationProgressChangedDelegate;
            if (handler != null) {
                handler(StartPage, EndPage, FileName, SrcFile, ref Cancel);
            }
        }
        
        /// <summary>
        /// ErrObject is an IErrorInfo reference passed straight through, so the handler receives
        /// the same object reference the caller supplied.
        /// </summary>
        public void OperationCompleted(int Errcode, int ionID, string FileName, int PageCount, string Errmsg1, string Errmsg2, IErrorInfo ErrObject) {
            _IAMViewXEvents_OperationCompletedEventHandler handler = this.m_OperationCompletedDelegate;
            if (handler != null) {
                handler(Errcode, ionID, FileName, PageCount, Errmsg1, Errmsg2, ErrObject);
            }
        }
        
        /// <summary>
        /// DefDropAct is a ref int, so a handler can replace the value the caller gets back. If no
        /// handler is set, it is returned unchanged.
        /// </summary>
        public void OnDropFile(string FileName, ref int DefDropAct) {
            _IAMViewXEvents_OnDropFileEventHandler handler = this.m_OnDropFileDelegate;
            if (handler != null) {
                handler(FileName, ref DefDropAct);
            }
        }
        
        public void ViewChanged() {
            _IAMViewXEvents_ViewChangedEventHandler handler = this.m_ViewChangedDelegate;
            if (handler != null) {
                handler();
            }
        }
        
        /// <summary>
        /// Cmd is forwarded as the same ICommandInfo reference the caller passed, with no null
        /// check.
        /// </summary>
        public void ChangeCmdInfo(ICommandInfo Cmd) {
            _IAMViewXEvents_ChangeCmdInfoEventHandler handler = this.m_ChangeCmdInfoDelegate;
            if (handler != null) {
                handler(Cmd);
            }
        }
        
        /// <summary>
        /// Only Cancel is passed, and by reference, so the handler's final value is the single
        /// result the caller receives.
        /// </summary>
        public void BeforeContextMenu(ref bool Cancel) {
            _IAMViewXEvents_BeforeContextMenuEventHandler handler = this.m_BeforeContextMenuDelegate;
            if (handler != null) {
                handler(ref Cancel);
            }
        }
        
        public void AfterContextMenu() {
            _IAMViewXEvents_AfterContextMenuEventHandler handler = this.m_AfterContextMenuDelegate;
            if (handler != null) {
                handler();
            }
        }
        
        /// <summary>
        /// Follows the same ref int Cancel pattern as RedlineEditModeStart, wired to a separate
        /// field.
        /// </summary>
        public void HotSpotEditModeStart(string FileName, ref int Cancel) {
            _IAMViewXEvents_HotSpotEditModeStartEventHandler handler = this.m_HotSpotEditModeStartDelegate;
            if (handler != null) {
                handler(FileName, ref Cancel);
            }
        }
        
        /// <summary>
        /// HotspotsXML is forwarded as a plain string, with no parsing or validation here.
        /// </summary>
        public void HotSpotEditModeStop(string FileName, string HotspotsXML, int Saved) {
            _IAMViewXEvents_HotSpotEditModeStopEventHandler handler = this.m_HotSpotEditModeStopDelegate;
            if (handler != null) {
                handler(FileName, HotspotsXML, Saved);
            }
        }
        
        /// <summary>
        /// pVal is a ref object, so a handler may replace it with any object or with null, and the
        /// caller reads that back.
        /// </summary>
        public void HotSpotGetLinkInfo(ref object pVal) {
            _IAMViewXEvents_HotSpotGetLinkInfoEventHandler handler = this.m_HotSpotGetLinkInfoDelegate;
            if (handler != null) {
                handler(ref pVal);
            }
        }
        
        /// <summary>
        /// button is forwarded as a raw int, and nothing here interprets which button it means.
        /// </summary>
        public void OnClick(int button) {
            _IAMViewXEvents_OnClickEventHandler handler = this.m_OnClickDelegate;
            if (handler != null) {
                handler(button);
            }
        }
        
        /// <summary>
        /// state is forwarded as a raw int, and nothing here maps it to named values.
        /// </summary>
        public void ReadyStateChange(int state) {
            _IAMViewXEvents_ReadyStateChangeEventHandler handler = this.m_ReadyStateChangeDelegate;
            if (handler != null) {
                handler(state);
            }
        }
        
        /// <summary>
        /// Kept apart from DblClickOld: each reads its own field, so a handler only runs when it is
        /// set on the event the caller actually raises.
        /// </summary>
        public void DblClick() {
            _IAMViewXEvents_DblClickEventHandler handler = this.m_DblClickDelegate;
            if (handler != null) {
                handler();
            }
        }
        
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create the helper. A new
        /// instance starts with every event disconnected and a cookie of 0.
        /// </summary>
        internal _IAMViewXEvents_SinkHelper() {
            // These assignments match the defaults the runtime already gives fields, so every
            // delegate starts null and every event starts as a no-op.
            this.m_dwCookie = 0;
            this.m_SubFileOperationDelegate = null;
            this.m_HelpGenerateDelegate = null;
            this.m_DataPathChangeDelegate = null;
            this.m_FormatDetectedDelegate = null;
            this.m_RedlineEditModeStartDelegate = null;
            this.m_RedlineEditModeStopDelegate = null;
            this.m_FileClosedDelegate = null;
            this.m_BeforePrintDelegate = null;
            this.m_BeforePreviewDelegate = null;
            this.m_ThumbnailReadyDelegate = null;
            this.m_MetafileReadyDelegate = null;
            this.m_ClipboardReadyDelegate = null;
            this.m_ProgressChangedDelegate = null;
            this.m_ClickOldDelegate = null;
            this.m_DblClickOldDelegate = null;
            this.m_PrintCompletedDelegate = null;
            this.m_ThumbnailReady2Delegate = null;
            this.m_PrintProgressChangedDelegate = null;
            this.m_ThumbnailProgressChangedDelegate = null;
            this.m_ViewCompletedDelegate = null;
            this.m_PreviewCompletedDelegate = null;
            this.m_OperationProgressChangedDelegate = null;
            this.m_OperationCompletedDelegate = null;
            this.m_OnDropFileDelegate = null;
            this.m_ViewChangedDelegate = null;
            this.m_ChangeCmdInfoDelegate = null;
            this.m_BeforeContextMenuDelegate = null;
            this.m_AfterContextMenuDelegate = null;
            this.m_HotSpotEditModeStartDelegate = null;
            this.m_HotSpotEditModeStopDelegate = null;
            this.m_HotSpotGetLinkInfoDelegate = null;
            this.m_OnClickDelegate = null;
            this.m_ReadyStateChangeDelegate = null;
            this.m_DblClickDelegate = null;
        }
    }
}
