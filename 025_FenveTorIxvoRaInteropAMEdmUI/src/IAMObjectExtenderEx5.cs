/*
 * Declares the COM interface one step beyond IAMObjectExtenderEx4, reached by QueryInterface on
 * its IID when a wrapped object is cast to it. Because the interface is IUnknown-based, the
 * runtime builds its vtable only from the members written here. These are the fourteen from
 * IAMObjectExtenderEx4 in their exact order, then AfterDeleteEx in the last slot. Any new member
 * belongs after AfterDeleteEx, since a change earlier in the list moves the slot of everything
 * below it.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    
    
    [ComImport]
    [Guid("94C39F29-578E-4CCD-9E91-F301AA8E17E3")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMObjectExtenderEx5 : IAMObjectExtenderEx4 {
        
        /// <summary>
        /// NewName defaults to the string "0" and OldDocStateFlags to 0 when omitted. A call that
        /// supplies neither still sends those concrete values to the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        int RunNewWizardEx([In, Optional, DefaultParameterValue("0"), MarshalAs(UnmanagedType.BStr)] string NewName, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMFolder ParentFolder, [In] int OldDocStateFlags = 0);
        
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
        /// Hidden and restricted flags affect only type library browsing. The method remains
        /// callable from .NET and keeps its position among the slots.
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
        /// The marshaling here is the same as in IAMObjectExtenderEx4. Changing a MarshalAs only
        /// here would make this slot disagree with the native signature while the base declaration
        /// still matched.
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
        /// bstrParentFolderPath is converted to a BSTR for the call, and a null string crosses as a
        /// null BSTR.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterDeleteEx(
                            [In, MarshalAs(UnmanagedType.BStr)] 
                            string bstrParentFolderPath);
    }
}
