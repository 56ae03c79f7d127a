/*
 * Declares the next COM interface in the IAMObjectExtender chain, identified by its own IID. Like
 * any IUnknown-based interop interface, it gets no vtable slots from its .NET base. Its first
 * twelve members therefore repeat IAMObjectExtenderEx3's declarations in the same order, and the
 * two reference methods follow them. Inserting, removing or reordering any member shifts every
 * later slot, so calls would reach the wrong native function.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    
    
    [ComImport]
    [Guid("1D1FE888-0756-4042-9067-29CB4A698059")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMObjectExtenderEx4 : IAMObjectExtenderEx3 {
        
        /// <summary>
        /// This member is redeclared because inherited members are absent from this interface's
        /// vtable. Its signature and marshaling attributes must stay identical to the declaration
        /// in IAMObjectExtenderEx3.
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
        /// RefType and TargetDocument are passed as COM interface pointers, and the returned
        /// interface pointer is wrapped in a runtime callable wrapper. RefDisplayName is marshaled
        /// as a VARIANT. When a C# caller omits it, Type.Missing is passed, which reaches native
        /// code as a VT_ERROR VARIANT holding DISP_E_PARAMNOTFOUND rather than as an empty value.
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
        
        /// <summary>
        /// RefID crosses as a BSTR. A failing HRESULT from the native side is raised as an
        /// exception, since the method has no return value to carry it.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeleteOutgoingReference(
                                      [In, MarshalAs(UnmanagedType.BStr)] 
                                      string RefID);
    }
}
