/*
 * Declares managed views of two COM dispatch interfaces, and for every method of each one a
 * delegate with the same parameter list and marshaling attributes. Each interface is imported with
 * ComImport under a fixed interface GUID, and each member has a DispId, so calls arrive through
 * IDispatch::Invoke by dispatch number rather than by position in the list. The first interface
 * mostly passes file names and file ID strings; the second adds pane numbers to several members.
 * Some members take a flag by reference, which a handler can overwrite to pass a value back to the
 * caller. The delegates mirror the methods so one handler method can match both.
 */
namespace FenveTor.IxvoRa.Interop.AMViewX2Ex {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Dispatch-only interface. InterfaceIsIDispatch makes the runtime expose an implementing
    /// managed class only through IDispatch, so each member's DispId, not its place in the list,
    /// decides which method a call reaches. The GUID has to stay equal to the interface ID the COM
    /// side asks for. Changing it, or any DispId, compiles cleanly but stops the matching calls
    /// from reaching the method. FDispatchable records in type-library terms that the interface
    /// derives from IDispatch.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("1B9FE793-6355-11D2-AE8D-008048EC3E75")]
    public interface _IAMViewXEvents {
        
        /// <summary>
        /// InternalCall means the method has no IL body and the runtime supplies the COM call path;
        /// every member of both interfaces carries it. BStr parameters are converted from COM BSTRs
        /// to managed strings on the way in, and a null BSTR arrives as a null string, so handlers
        /// should allow for that.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SubFileOperation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlag);
        
        /// <summary>
        /// pfHandled is passed by reference as a 32-bit int, so a handler's assignment is copied
        /// back to the caller after the call returns. Because it is an int and not a bool, the
        /// handler writes an integer value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HelpGenerate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsTopic, ref int pfHandled);
        
        /// <summary>
        /// Takes no arguments. Unlike DataPathChanged on the comparison interface, it passes no
        /// pane number and no old or new file names.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DataPathChange();
        
        /// <summary>
        /// IDispatch passes arguments by position, so the managed parameter order must match the
        /// COM declaration. If bsFormatInfo and bsFileID were swapped, the code would still
        /// compile, but each value would arrive in the other's parameter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FormatDetected([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
        
        /// <summary>
        /// fAllowed is a by-reference int. A value the handler writes is returned to the caller
        /// when the call ends.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RedlineEditModeStart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID, ref int fAllowed);
        
        /// <summary>
        /// lResult is passed by value. A handler can read it, but a change to it is not seen by the
        /// caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RedlineEditModeStop([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID, int lResult);
        
        /// <summary>
        /// All four strings are passed by value as BSTRs. Each one can arrive as null, so a handler
        /// should check before using it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FileClosed([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedlines, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID);
        
        /// <summary>
        /// A bool with no MarshalAs in a COM interface is marshaled as VARIANT_BOOL, where true is
        /// -1 and false is 0. The runtime maps those to managed true and false in both directions,
        /// so a handler cancels by setting pfCancel = true, not by writing -1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforePrint(ref bool pfCancel, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
        
        /// <summary>
        /// The signature is the same as BeforePrint's, so one handler method can be bound to both
        /// matching delegate types, while the two DispIds (20 and 21) keep the calls apart.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforePreview(ref bool pfCancel, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
        
        /// <summary>
        /// DispId 1 is declared after DispIds up to 21. The source order of members in a dispatch
        /// interface does not affect routing, so members can be reordered freely as long as each
        /// keeps its DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ThumbnailReady(int lStatus);
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MetafileReady(int lStatus);
        
        /// <summary>
        /// lStatus is a bare int here and in the sibling members. The declaration gives it no named
        /// values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClipboardReady(int lStatus);
        
        /// <summary>
        /// Nothing in the declaration limits lPercent to a range, so a handler that scales or
        /// indexes by it should clamp the value itself.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ProgressChanged(int lPercent);
        
        /// <summary>
        /// DispId 9 is separate from OnClick's -600, so the two members are reached by separate
        /// calls and must be implemented independently.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClickOld();
        
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DblClickOld();
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PrintCompleted([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
        
        /// <summary>
        /// Compared with ThumbnailReady, this member adds bsFileID ahead of lStatus and uses its
        /// own DispId (15), so the two are not interchangeable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ThumbnailReady2([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, int lStatus);
        
        /// <summary>
        /// Same shape as ThumbnailProgressChanged: file name, file ID, then an int percent. A
        /// single handler method therefore fits both matching delegates.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PrintProgressChanged([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, int lPercent);
        
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ThumbnailProgressChanged([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, int lPercent);
        
        /// <summary>
        /// Same parameter list as PrintCompleted and PreviewCompleted, but a different DispId, so
        /// each of the three calls lands only on its own member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ViewCompleted([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
        
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PreviewCompleted([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
        
        /// <summary>
        /// Mixes by-value arguments with a by-reference VARIANT_BOOL, pvbCancel, at the end. Only
        /// the last parameter's change is returned to the caller. lOperation is a bare int with no
        /// names defined in this code.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(35)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OperationProgressChanged(int lOperation, int lPercent, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, ref bool pvbCancel);
        
        /// <summary>
        /// DispId 34 is declared after 35, which is allowed because routing goes by number.
        /// pErrInfo is marshaled as a COM interface reference. The declaration does not say when it
        /// is set, so a handler should test it for null before calling into it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OperationCompleted(int lOperation, int lStatus, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IErrorInfo pErrInfo);
        
        /// <summary>
        /// plCancel is a by-reference int, unlike the bool cancel flag in BeforePrint. A handler
        /// writes an integer here, and the bool conversion from -1 to true does not apply.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(36)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDropFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, ref int plCancel);
        
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ViewChanged();
        
        /// <summary>
        /// pCommandInfo arrives as a runtime-callable wrapper around a COM interface pointer. Calls
        /// through it go back to the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ChangeCmdInfo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICommandInfo pCommandInfo);
        
        /// <summary>
        /// pvbAllowed is a by-reference VARIANT_BOOL. Managed true and false are converted to -1
        /// and 0 when the value is returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeContextMenu(ref bool pvbAllowed);
        
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterContextMenu();
        
        /// <summary>
        /// Same signature as RedlineEditModeStart, so one handler method can serve both delegate
        /// types.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(37)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HotSpotEditModeStart([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID, ref int fAllowed);
        
        /// <summary>
        /// Unlike RedlineEditModeStop, this member puts a file name between the ID and the result.
        /// Because of that extra argument, the two cannot share a handler.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(38)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HotSpotEditModeStop([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFileName, int lResult);
        
        /// <summary>
        /// UnmanagedType.Struct marshals the object as a VARIANT. Whatever the handler assigns to
        /// pvarInfo is converted back: for example, a managed string becomes VT_BSTR, an int
        /// becomes VT_I4, and null becomes VT_EMPTY.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(39)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HotSpotGetLinkInfo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pvarInfo);
        
        /// <summary>
        /// -600 is the standard stock DISPID_CLICK number from the ActiveX control conventions, so
        /// the member is reached by that fixed DispId rather than one from the interface's own
        /// range.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-600)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnClick(int lButton);

        /// <summary>
        /// -609 is the standard stock DISPID_READYSTATECHANGE number. lNewState is passed as a
        /// plain int.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-609)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ReadyStateChange(int lNewState);

        /// <summary>
        /// -601 is the standard stock DISPID_DBLCLICK number. Unlike OnClick, this member takes no
        /// button argument.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-601)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DblClick();
    }
    
    /// <summary>
    /// ComVisible(false) keeps this delegate out of COM's view. It repeats the parameter list and
    /// marshaling attributes of the interface method with the same name, so any method that matches
    /// one also matches the other. The delegates are declared in a different order from the
    /// interface members, and that order has no effect.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_FormatDetectedEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_RedlineEditModeStopEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID, int lResult);
    
    /// <summary>
    /// Matches the two-argument SubFileOperation of the viewer interface, not the three-argument
    /// one in the comparison interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_SubFileOperationEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlag);
    
    /// <summary>
    /// When several handlers are combined into one multicast delegate, each handler receives the
    /// pfHandled value left by the one before it. The caller sees only the last write.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_HelpGenerateEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsTopic, ref int pfHandled);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_DataPathChangeEventHandler();
    
    /// <summary>
    /// Same shape as the HotSpotEditModeStart delegate, so the same method can be attached to
    /// either.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_RedlineEditModeStartEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID, ref int fAllowed);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_FileClosedEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedlines, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID);
    
    /// <summary>
    /// In a multicast invocation the last handler's pfCancel wins. For example, if the first
    /// handler sets it to true and the second sets it to false, the caller sees false.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_BeforePrintEventHandler(ref bool pfCancel, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_BeforePreviewEventHandler(ref bool pfCancel, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ThumbnailReadyEventHandler(int lStatus);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_MetafileReadyEventHandler(int lStatus);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ClipboardReadyEventHandler(int lStatus);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ProgressChangedEventHandler(int lPercent);
    
    /// <summary>
    /// No parameters. It is kept separate from the OnClick delegate, which carries a button number.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ClickOldEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_DblClickOldEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_PrintCompletedEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
    
    /// <summary>
    /// Not interchangeable with the ThumbnailReady delegate because of the extra leading bsFileID
    /// string.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ThumbnailReady2EventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, int lStatus);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_PrintProgressChangedEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, int lPercent);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ThumbnailProgressChangedEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, int lPercent);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ViewCompletedEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_PreviewCompletedEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID);
    
    /// <summary>
    /// Only pvbCancel flows back to the invoker. With several handlers attached, the value set by
    /// the last one is the one returned.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_OperationProgressChangedEventHandler(int lOperation, int lPercent, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, ref bool pvbCancel);
    
    /// <summary>
    /// pErrInfo is passed through as a COM interface reference. A handler that keeps it holds a
    /// live wrapper to the COM object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_OperationCompletedEventHandler(int lOperation, int lStatus, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlags, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFormatInfo, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IErrorInfo pErrInfo);
    
    /// <summary>
    /// plCancel is an int. A handler assigns an integer, as on the interface member with the same
    /// name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_OnDropFileEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, ref int plCancel);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ViewChangedEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ChangeCmdInfoEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICommandInfo pCommandInfo);
    
    /// <summary>
    /// Shares its exact shape with the comparison interface's BeforeContextMenu delegate, so one
    /// handler method fits both types.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_BeforeContextMenuEventHandler(ref bool pvbAllowed);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_AfterContextMenuEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_HotSpotEditModeStartEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID, ref int fAllowed);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_HotSpotEditModeStopEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsRedID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFileName, int lResult);
    
    /// <summary>
    /// Each handler can replace the boxed object. With several handlers, the last assignment is the
    /// one converted back to a VARIANT.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_HotSpotGetLinkInfoEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pvarInfo);
    
    /// <summary>
    /// lButton is passed as a plain int. This code defines no names for its values.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_OnClickEventHandler(int lButton);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_ReadyStateChangeEventHandler(int lNewState);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMViewXEvents_DblClickEventHandler();

    /// <summary>
    /// Second dispatch interface with its own GUID. Its DispIds restart at 1, so members that share
    /// names with the first interface use different numbers. For example, HelpGenerate is DispId 5
    /// there but 1 here, so the two interfaces need separate DispId tables.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("F8A86686-98C9-11D2-AE8E-008048EC3E75")]
    public interface _IAMCompareEvents {
        
        /// <summary>
        /// Same signature as the viewer interface's HelpGenerate, so one managed method can
        /// implement both while the DispIds stay apart.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void HelpGenerate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsTopic, ref int pfHandled);
        
        /// <summary>
        /// pfHandled is a by-reference int, returned to the caller after the handler runs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void LeftBrowseButtonClicked(ref int pfHandled);
        
        /// <summary>
        /// Same shape as LeftBrowseButtonClicked. Only the DispId (3 rather than 2) tells the two
        /// calls apart.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RightBrowseButtonClicked(ref int pfHandled);
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CompareCompleted(int lStatus);
        
        /// <summary>
        /// Adds lSource after lFlag, so this member takes three arguments where the viewer's
        /// SubFileOperation takes two. A handler written for one does not match the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SubFileOperation([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlag, int lSource);
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeforeContextMenu(ref bool pvbAllowed);
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AfterContextMenu();
        
        /// <summary>
        /// ChangingActivePane (8) and ChangeActivePane (9) have the same int parameter and differ
        /// only in DispId, so swapping the numbers would swap which method each call reaches.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ChangingActivePane(int lActivePane);
        
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ChangeActivePane(int lActivePane);
        
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ChangeCmdInfo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICommandInfo pCommandInfo);
        
        /// <summary>
        /// Shares a name with the viewer's ViewCompleted but has a different parameter list (pane,
        /// file name, status instead of file name, flags, format, ID). The two are separate
        /// methods.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ViewCompleted(int lPaneID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lStatus);
        
        /// <summary>
        /// The new name comes before the old name. Because IDispatch passes arguments by position,
        /// reversing the parameters would hand each value to the wrong one.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DataPathChanged(int lPaneID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileNameNew, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileNameOld);
        
        /// <summary>
        /// The pane number sits between the file name and the by-reference int cancel flag. This
        /// differs from the viewer's OnDropFile, which has no pane argument.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void OnDropFile([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lPaneID, ref int plCancel);
    }
    
    /// <summary>
    /// Comparison-interface delegates follow the same rule as the viewer ones: each mirrors its
    /// interface member's parameters and marshaling, and none is visible to COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_HelpGenerateEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsTopic, ref int pfHandled);
    
    /// <summary>
    /// Same signature as the right-button delegate. A method can be attached to both, but the two
    /// delegate types cannot be assigned to each other.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_LeftBrowseButtonClickedEventHandler(ref int pfHandled);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_RightBrowseButtonClickedEventHandler(ref int pfHandled);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_CompareCompletedEventHandler(int lStatus);
    
    /// <summary>
    /// Three parameters, matching the comparison interface's SubFileOperation including lSource.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_SubFileOperationEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lFlag, int lSource);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_BeforeContextMenuEventHandler(ref bool pvbAllowed);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_AfterContextMenuEventHandler();
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_ChangingActivePaneEventHandler(int lActivePane);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_ChangeActivePaneEventHandler(int lActivePane);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_ChangeCmdInfoEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] ICommandInfo pCommandInfo);
    
    /// <summary>
    /// Parameter order is pane, file name, then status. It differs from the viewer's ViewCompleted
    /// delegate despite the similar name.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_ViewCompletedEventHandler(int lPaneID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lStatus);
    
    /// <summary>
    /// New file name first, then old, in the same order as the interface member.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_DataPathChangedEventHandler(int lPaneID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileNameNew, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileNameOld);
    
    /// <summary>
    /// plCancel is a by-reference int. In a multicast invocation the last handler's value is
    /// returned to the invoker.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IAMCompareEvents_OnDropFileEventHandler([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsFileName, int lPaneID, ref int plCancel);
}
