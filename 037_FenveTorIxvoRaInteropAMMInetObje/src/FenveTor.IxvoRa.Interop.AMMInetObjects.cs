/*
 * Declares two COM interfaces that managed code uses to call a native server through IUnknown
 * vtables, each bound to the native interface by its GUID. The runtime forwards every InternalCall
 * member to the matching native slot. Each interface repeats its base's members with new, in the
 * same order, because a ComImport interface's vtable is built only from the members it declares
 * itself; dropping or reordering them would shift the slots and call the wrong native method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMMInetObjects
{
    /// <summary>
    /// Flagged for OLE Automation, so its signatures stay within automation types such as BSTR and
    /// VARIANT.
    /// </summary>
    [ComImport]
    [Guid("50033973-4887-4B0B-A0B1-1A75BB758D2D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IAMXServer2 : IAMXServer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void StartSession([In, MarshalAs(UnmanagedType.BStr)] string ProductCode, [MarshalAs(UnmanagedType.BStr)] out string Warning, [MarshalAs(UnmanagedType.BStr)] out string ServerVersion);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void EndSession();
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void OpenRepository([In] int CloseIfOpen);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void CloseRepository([In] int Submit);
        /// <summary>
        /// The result comes back as a VARIANT; callers that omit arguments get StartRow 0 and
        /// RowsNumber -1 inserted by the C# compiler.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object GetCollectionElements([In] int StartRow = 0, [In] int RowsNumber = -1);
        /// <summary>
        /// Arguments travels by reference as a VARIANT, and Optional lets callers leave it out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        new object CallRemote([In, MarshalAs(UnmanagedType.BStr)] string Script, [Optional, In, MarshalAs(UnmanagedType.Struct)] ref object Arguments, [In] int Flags = 0);
        /// <summary>
        /// A parameterized property getter, which C# can only express as a get_ method marked
        /// SpecialName.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [SpecialName]
        new object get_NavigationPath([In, MarshalAs(UnmanagedType.BStr)] string bstrId, [In, MarshalAs(UnmanagedType.BStr)] string strNavViewID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [SpecialName]
        new object get_ResolveAssemblyMatchingFile([In, MarshalAs(UnmanagedType.BStr)] string bsFilePath, [In, MarshalAs(UnmanagedType.BStr)] string bsMissingFileName, [In, MarshalAs(UnmanagedType.BStr)] string bsExcludeFolder);
    }

    [ComImport]
    [Guid("4ACF0573-9CD1-4251-ABCB-35329098D170")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAMXInternal3 : IAMXInternal2
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void CollectAllInfo([In, MarshalAs(UnmanagedType.IDispatch)] object XmlDoc);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void New([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In, MarshalAs(UnmanagedType.BStr)] string DocTypeID, [In] int Options, [MarshalAs(UnmanagedType.BStr)] out string WizardURL, [Optional, In, MarshalAs(UnmanagedType.BStr)] string BatchID);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InvokeCommandByURL([In, MarshalAs(UnmanagedType.BStr)] string URL);
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void SetUploadDetails([In] int FireReplaceContent, [Optional, In, MarshalAs(UnmanagedType.BStr)] string ReplacementFileName);

        /// <summary>
        /// DispId only serves dispatch-based callers, while vtable calls follow declaration order.
        /// </summary>
        [DispId(1610743808)]
        new object SiteCacheUsers
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }

        /// <summary>
        /// Write-only: only a setter is declared, and the string is passed as a BSTR.
        /// </summary>
        [DispId(1610743809)]
        new string ClientType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610743810)]
        new bool SiteCacheConfig
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
