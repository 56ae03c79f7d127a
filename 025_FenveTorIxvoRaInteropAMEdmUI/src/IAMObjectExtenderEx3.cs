/*
 * Declares a COM interface that .NET code calls through a runtime callable wrapper, using the GUID
 * as the IID queried when a COM object is cast to IAMObjectExtenderEx3. The cast throws
 * InvalidCastException if the object does not expose that IID. The interface is IUnknown-based, so
 * its vtable holds IUnknown's three slots and then only the members written here, in declaration
 * order. That order must match the native layout exactly.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    
    
    [ComImport]
    [Guid("93109AF1-22BB-4B28-96BD-6701F01E31F9")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMObjectExtenderEx3 : IAMObjectExtenderEx2 {
        
        /// <summary>
        /// Without PreserveSig, the runtime checks the native HRESULT: a failure code is thrown as
        /// an exception, and the int returned here is the method's retval. When a C# caller omits
        /// NewName, the string "0" from DefaultParameterValue is passed, not null. An omitted
        /// ParentFolder passes null, and an omitted OldDocStateFlags passes 0.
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
        /// FRestricted and FHidden only change how the type library presents this method. .NET
        /// callers can still invoke it, and it still occupies its place in the slot order.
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
    }
}
