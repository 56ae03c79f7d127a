/*
 * Declares the dual COM interface through which managed code drives a native script editor dialog.
 * Its members set text and integer properties (caption, code or file, flags), attach a host
 * object, and show the dialog. The runtime forwards every member to the native object, so there
 * are no managed bodies. Early-bound calls use vtable slots fixed by the order of declarations
 * here, and late-bound calls use the DispIds, so both must match the native type library.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    /// <summary>
    /// The Guid must equal the native interface's IID, because casting a COM object to this type
    /// runs QueryInterface with it.
    /// </summary>
    [Guid("F183EEAD-C63D-49C3-8437-BADDF54E53C2")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [ComImport]
    public interface IAMScriptEditorDlg5 : FenveTor.IxvoRa.Interop.AMScriptEditor.IAMScriptEditorDlg4
    {
        /// <summary>
        /// The parent window handle travels as a 32-bit int, so an IntPtr handle has to be narrowed
        /// before the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        int DoModal([In] int hWnd);

        /// <summary>
        /// String properties marshal as BSTR in both directions, and a null string crosses as a
        /// null BSTR.
        /// </summary>
        [DispId(2)]
        string Caption { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(2)] set; }
        
        [DispId(3)]
        string CodeOrFile { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(3)] set; }
        
        [DispId(4)]
        int WarningOnExit { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [DispId(4)] set; }
        
        [DispId(5)]
        int FileAsSource { [DispId(5)] [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [DispId(5)] set; }
        
        /// <summary>
        /// The host crosses as IDispatch, so a managed object passed here is exposed through a COM
        /// callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        void SetScriptHost([In, MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        [DispId(7)]
        int HelpButton { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [DispId(7)] set; }

        [DispId(8)]
        string CustomPropsName { [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] [DispId(8)] set; }

        /// <summary>
        /// CloneID is optional, and a C# caller that omits it has -1 compiled into its call site,
        /// so changing this default affects only code recompiled against it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030000)]
        void SetScriptHostEx([In, MarshalAs(UnmanagedType.IDispatch)] object SH, [In] int CloneID = -1);
        
        [DispId(0x60040000)]
        int ReadOnly { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60040000)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60040000)] [param: In] set; }

        [DispId(0x60050000)]
        int Modeless { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60050000)] get; [MethodImpl(MethodImplOptions.InternalCall)] [DispId(0x60050000)] [param: In] set; }
    }
}
