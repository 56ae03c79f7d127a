/*
 * Extends IAMScriptEditor2 with SetScriptHostEx, a host setter that also takes a clone id. As with
 * the earlier editor interfaces, the runtime does not place inherited members in this interface's
 * vtable. All IAMScriptEditor2 members are therefore redeclared with new, in the same order and
 * with the same DispIds, and the new method comes last. Calls made through an IAMScriptEditor3
 * reference use this list alone for slot positions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("B6F342E3-CE23-4339-979D-17F174B02B31")]
    [ComImport]
    public interface IAMScriptEditor3 : IAMScriptEditor2
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        new void LoadFromFile([MarshalAs(UnmanagedType.BStr)] string bstrFileName);

        /// <summary>
        /// Redeclaring each property with new hides the inherited one, so code holding an
        /// IAMScriptEditor3 reference binds to these slots and not to the base interface's.
        /// </summary>
        [DispId(2)]
        new int StatusBar { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        new void SaveToFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        /// <summary>
        /// ScriptText keeps BSTR marshaling on both accessors, converting .NET strings to and from
        /// native strings.
        /// </summary>
        [DispId(4)]
        new string ScriptText { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(5)]
        new int InstantColoring { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(6)]
        new int InstantValidation { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(7)]
        new int ExpressionMode { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(8)]
        new int JumpToError { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetPrototype([In] int fFunc, [In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In] int lParams);

        [DispId(10)]
        new int AutoIndent { [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetCaretPos([In] int lLine, [In] int lPos);

        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetScriptHost([In, MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        /// <summary>
        /// Still getter-only, matching IAMScriptEditor2.Modified.
        /// </summary>
        [DispId(13)]
        new int Modified { [DispId(13), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(14)]
        new int UseValidation { [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(15)]
        new string CustomPropsName { [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
        new void ResetPrototypeInfo();

        /// <summary>
        /// The signature must stay identical to the base declaration, including the VARIANT
        /// marshaling of vInterface, or the native call receives mismatched arguments.
        /// </summary>
        [DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
        new void AddPrototypeInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrDisplayName, [In, MarshalAs(UnmanagedType.BStr)] string bstrPrefix, [In, MarshalAs(UnmanagedType.Struct)] object vInterface);

        [DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetPrototypeTLB([In, MarshalAs(UnmanagedType.BStr)] string bstrLIBId, [In] short wVerMajor, [In] short wVerMinor);

        [DispId(19), MethodImpl(MethodImplOptions.InternalCall)]
        new void BuildPrototypeList();

        /// <summary>
        /// These two keep their DispIds from IAMScriptEditor2 and sit just before SetScriptHostEx,
        /// preserving that interface's slot order.
        /// </summary>
        [DispId(1610809344), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetObjectBrowserFilter([In] int Mask);

        [DispId(1610809345), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetReadOnlyMode([In] bool fReadOnly);

        /// <summary>
        /// CloneID is optional: a C# caller that omits it passes -1, so SetScriptHostEx(host) sends
        /// -1 to the native method. The host is marshaled as an IDispatch pointer, as in
        /// SetScriptHost.
        /// </summary>
        [DispId(1610874880), MethodImpl(MethodImplOptions.InternalCall)]
        void SetScriptHostEx([In, MarshalAs(UnmanagedType.IDispatch)] object SH, [In, Optional, DefaultParameterValue(-1)] int CloneID);
    }
}
