/*
 * Declares the base COM script-editor interface for loading and saving script files, placing the
 * caret, attaching a host object and building prototype lists. It gives no InterfaceType, so the
 * runtime treats it as dual. Both the vtable order and the DispIds must therefore match the native
 * type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [Guid("269D4DDA-251A-4F64-8138-FB55E9796B43")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMScriptEditor
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void LoadFromFile([MarshalAs(UnmanagedType.BStr)] string bstrFileName);

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void SaveToFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        void SetPrototype([In] int fFunc, [In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In] int lParams);

        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        void SetCaretPos([In] int lLine, [In] int lPos);

        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void SetScriptHost([In, MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        [DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
        void ResetPrototypeInfo();

        /// <summary>
        /// vInterface is marshaled as a VARIANT, so any COM object or value can be passed in it.
        /// </summary>
        [DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
        void AddPrototypeInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrDisplayName, [In, MarshalAs(UnmanagedType.BStr)] string bstrPrefix, [In, MarshalAs(UnmanagedType.Struct)] object vInterface);

        /// <summary>
        /// The major and minor versions are 16-bit shorts, matching a type library's version pair.
        /// </summary>
        [DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
        void SetPrototypeTLB([In, MarshalAs(UnmanagedType.BStr)] string bstrLIBId, [In] short wVerMajor, [In] short wVerMinor);

        [DispId(19), MethodImpl(MethodImplOptions.InternalCall)]
        void BuildPrototypeList();
    }
}
