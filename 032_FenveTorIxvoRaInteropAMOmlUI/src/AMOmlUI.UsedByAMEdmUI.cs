// Interfaces of the AMOmlUI type library that AMEdmUI (025) and 015 use but that this part did not
// ship. Members: those the AMEdmUI coclasses implement for them and the callers call.
// The shipped code gives no IIDs for them, so fixed name-based ones stand in.
namespace FenveTor.IxvoRa.Interop.AMOmlUI
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Progress callback handed to IAMUIStorage.LoadFromFile/SaveToFile; no caller calls a member.
    /// </summary>
    [ComImport, Guid("A0E1C6C2-6F2B-5E0B-9C55-3C1B5E2A7D01"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface IAMCallBack
    {
    }

    /// <summary>
    /// Storage of a UI object (documents and document templates): load, save, clean, options.
    /// </summary>
    [ComImport, Guid("A0E1C6C2-6F2B-5E0B-9C55-3C1B5E2A7D02"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMUIStorage
    {
        bool IsEmpty();
        void LoadFromFile([In, MarshalAs(UnmanagedType.BStr)] string bstrSrcFile, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMCallBack CallBack);
        void SaveToFile([In, MarshalAs(UnmanagedType.BStr)] string bstrDstFile, [In, Optional, MarshalAs(UnmanagedType.Interface)] IAMCallBack CallBack);
        object Storage { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
        void Clean();
        int Options { get; [param: In] set; }
    }

    /// <summary>
    /// Access-control service (AMEdmUI's AMEdmAclServiceClass): the rights on an object and its ACL editor.
    /// </summary>
    [ComImport, Guid("A0E1C6C2-6F2B-5E0B-9C55-3C1B5E2A7D03"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public partial interface IAMAclService
    {
        [DispId(0x60020000)]
        int get_AccessRights([In, MarshalAs(UnmanagedType.IDispatch)] object Object);
        [DispId(0x60020001)]
        void EditAcl([In] int hParentWnd, [In, MarshalAs(UnmanagedType.IDispatch)] object Object);
    }
}
