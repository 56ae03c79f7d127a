/*
 * Declares the last COM interface in this chain, whose IID is what a cast from a wrapped COM
 * object queries for. Being IUnknown-based, it takes no slots from IAMObjectExtenderEx5. It
 * therefore lists all fifteen of that interface's members again in the same order and adds
 * RenameEx as its sixteenth and final method. The runtime dispatches each call by position in this
 * list, so these declarations must mirror the native layout one for one.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    
    
    [ComImport]
    [Guid("8D0CF6DD-E3D1-4A69-BC6C-AC2B460E0E77")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMObjectExtenderEx6 : IAMObjectExtenderEx5 {
        
        /// <summary>
        /// Each redeclared member hides the inherited one with the same signature. Code calling
        /// through an IAMObjectExtenderEx6 reference therefore binds to this interface's slot, not
        /// the base's.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        
        /// <summary>
        /// With no MarshalAs, a bool parameter on a COM interface method is marshaled as
        /// VARIANT_BOOL, so true reaches native code as -1 and false as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Print(
                    [In] 
                    bool PrinterSetup);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeEditRedline();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterEditRedline();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterInvoke(
                          [In, MarshalAs(UnmanagedType.BStr)] 
                          string Verb);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CalculateFileName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ChangeDocumentType(
                                 [In, MarshalAs(UnmanagedType.Interface)] 
                                 AMDocumentType NewType);
        
        /// <summary>
        /// The restricted and hidden flags only mark this entry in the type library; they do not
        /// remove its slot. Deleting this declaration would shift every method after it.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforePrint();
        
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforePrintEx(
                            [In] 
                            bool IsPreview);
        
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterPrint();
        
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeReplaceContent(
                                   [In, MarshalAs(UnmanagedType.BStr)] 
                                   string SourceFile);
        
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterReplaceContent(
                                  [In, MarshalAs(UnmanagedType.BStr)] 
                                  string SourceFile);
        
        /// <summary>
        /// All three parameters use the same marshaling as the IAMObjectExtenderEx5 declaration.
        /// Omitting RefDisplayName still sends a VT_ERROR VARIANT rather than null.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMDocRef CreateOutgoingReference(
                                          [In, MarshalAs(UnmanagedType.Interface)] 
                                          AMDocRefType RefType, 
                                          [In, MarshalAs(UnmanagedType.Interface)] 
                                          AMDocument TargetDocument, 
                                          [In, Optional, MarshalAs(UnmanagedType.Struct)] 
                                          object RefDisplayName);
        
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteOutgoingReference(
                                      [In, MarshalAs(UnmanagedType.BStr)] 
                                      string RefID);
        
        /// <summary>
        /// A failing HRESULT here surfaces as an exception, and the path string crosses as a BSTR.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterDeleteEx(
                            [In, MarshalAs(UnmanagedType.BStr)] 
                            string bstrParentFolderPath);
        
        /// <summary>
        /// RenameEx occupies the final slot. vbDoNotCheckRenamePrivilege defaults to false, which
        /// marshals as VARIANT_BOOL 0, while passing true sends -1. NewName has no default, so
        /// every call must supply it.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RenameEx(
                       [In, MarshalAs(UnmanagedType.BStr)] 
                       string NewName, 
                       [In] 
                       bool vbDoNotCheckRenamePrivilege = false);
    }
}
