/*
 * Extends the script editor with settings exposed as integer properties, access to the script
 * text, a read-only Modified value, and object-browser and read-only controls. COM interop does
 * not merge a base interface's members into a derived interface's vtable. Every IAMScriptEditor
 * member is therefore redeclared with new, interleaved by DispId with the added properties. This
 * declaration order is the vtable layout, so inserting, removing or moving any member shifts every
 * later slot.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMScriptEditor
{
    [Guid("98084F11-CB38-4689-89A7-0312A00947C0")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMScriptEditor2 : IAMScriptEditor
    {
        /// <summary>
        /// Keeps the base DispId 1, so late-bound calls by id reach the same member as they do
        /// through IAMScriptEditor.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        new void LoadFromFile([MarshalAs(UnmanagedType.BStr)] string bstrFileName);

        /// <summary>
        /// Settings such as StatusBar are plain ints rather than bools, so callers pass whatever
        /// integer values the native editor accepts.
        /// </summary>
        [DispId(2)]
        int StatusBar { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        new void SaveToFile([In, MarshalAs(UnmanagedType.BStr)] string FileName);

        /// <summary>
        /// ScriptText is marshaled as a BSTR in both directions, converting between a .NET string
        /// and a native string on each get and set.
        /// </summary>
        [DispId(4)]
        string ScriptText { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(5)]
        int InstantColoring { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(6)]
        int InstantValidation { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(7)]
        int ExpressionMode { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(8)]
        int JumpToError { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetPrototype([In] int fFunc, [In, MarshalAs(UnmanagedType.BStr)] string bstrName, [In] int lParams);

        [DispId(10)]
        int AutoIndent { [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetCaretPos([In] int lLine, [In] int lPos);

        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetScriptHost([In, MarshalAs(UnmanagedType.IDispatch)] object ptrHost);

        /// <summary>
        /// Modified declares only a propget, so assigning to it from .NET does not compile.
        /// </summary>
        [DispId(13)]
        int Modified { [DispId(13), MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(14)]
        int UseValidation { [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }

        [DispId(15)]
        string CustomPropsName { [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
        new void ResetPrototypeInfo();

        [DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
        new void AddPrototypeInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrDisplayName, [In, MarshalAs(UnmanagedType.BStr)] string bstrPrefix, [In, MarshalAs(UnmanagedType.Struct)] object vInterface);

        [DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetPrototypeTLB([In, MarshalAs(UnmanagedType.BStr)] string bstrLIBId, [In] short wVerMajor, [In] short wVerMinor);

        [DispId(19), MethodImpl(MethodImplOptions.InternalCall)]
        new void BuildPrototypeList();

        /// <summary>
        /// These two members come after DispId 19 and take the final vtable slots, so any member
        /// declared later must follow them.
        /// </summary>
        [DispId(1610809344), MethodImpl(MethodImplOptions.InternalCall)]
        void SetObjectBrowserFilter([In] int Mask);

        /// <summary>
        /// fReadOnly is a .NET bool, which COM interop marshals as VARIANT_BOOL by default, unlike
        /// the int flags used elsewhere.
        /// </summary>
        [DispId(1610809345), MethodImpl(MethodImplOptions.InternalCall)]
        void SetReadOnlyMode([In] bool fReadOnly);
    }
}
