// Members of the AMEdmUI type library's interfaces that the vault API (015) calls and this part's declarations lacked.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    public partial interface IAMEdmUICache
    {
        /// <summary>
        /// Status comes back as a plain int with no MarshalAs, and nothing here gives its values a
        /// meaning. IsAmfs uses the runtime's default COM bool marshalling.
        /// </summary>
        int Status { get; }
        bool IsAmfs { get; }
        /// <summary>
        /// SyncType defaults to 0, and the compiler writes that value into each managed call site
        /// that leaves it out. The location comes back as a BSTR converted to a managed string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Location([In] int SyncType = 0);
    }

    // In the native vtable order that IAMObjectBrowser2 repeats, ahead of SelectObjectDlg (in
    // AMEdmUI_net.cs, which compiles after this file); Options and Selection keep their slots.
    public partial interface IAMObjectBrowser
    {
        /// <summary>
        /// Caption and Description are read-write BSTR properties, and a setter's value is passed
        /// into the call only.
        /// </summary>
        string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        string Description { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// SelectedVault has only a setter, so the vault handed in as IDispatch cannot be read back
        /// through this interface.
        /// </summary>
        object SelectedVault { [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
        int Options { get; [param: In] set; }
        /// <summary>
        /// Selection comes back as a VARIANT, so its contents are not typed at compile time.
        /// SelectedItemID returns a BSTR.
        /// </summary>
        object Selection { [return: MarshalAs(UnmanagedType.Struct)] get; }
        string SelectedItemID { [return: MarshalAs(UnmanagedType.BStr)] get; }
        object Repository { [return: MarshalAs(UnmanagedType.IDispatch)] get; [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }
    }

    public partial interface IAMNameSpace4
    {
        /// <summary>
        /// DocumentFromPath2 returns the document for a cache file and hands back its repository
        /// through the out argument. DocumentFromPath3 takes the repository from the caller
        /// instead, and both results travel as IDispatch.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DocumentFromPath2([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [MarshalAs(UnmanagedType.IDispatch)] out object Repository);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object DocumentFromPath3([In, MarshalAs(UnmanagedType.BStr)] string bstrCacheFile, [In, MarshalAs(UnmanagedType.IDispatch)] object Repository);
    }

    public partial class AMObjectBrowserClass
    {
        /// <summary>
        /// Each extern accessor is an explicit interface implementation with no managed body, so
        /// the runtime forwards it to the COM object. Every signature here must match the interface
        /// declaration.
        /// </summary>
        extern string IAMObjectBrowser.Caption { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern string IAMObjectBrowser.Description { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern object IAMObjectBrowser.SelectedVault { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern int IAMObjectBrowser.Options { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern object IAMObjectBrowser.Selection { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern string IAMObjectBrowser.SelectedItemID { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern object IAMObjectBrowser.Repository { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class AMNameSpaceClass
    {
        /// <summary>
        /// These externs implement the IAMNameSpace4 methods explicitly, so they are reached only
        /// through an IAMNameSpace4 reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IAMNameSpace4.DocumentFromPath2(string bstrCacheFile, out object Repository);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern object IAMNameSpace4.DocumentFromPath3(string bstrCacheFile, object Repository);
    }
    public partial class AMFolderUIClass
    {
        /// <summary>
        /// This class and the two below implement the same three IAMEdmUICache members in the same
        /// way.
        /// </summary>
        extern int IAMEdmUICache.Status { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern bool IAMEdmUICache.IsAmfs { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string IAMEdmUICache.get_Location(int SyncType);
    }

    public partial class AMDocumentTemplateUIClass
    {
        extern int IAMEdmUICache.Status { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern bool IAMEdmUICache.IsAmfs { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string IAMEdmUICache.get_Location(int SyncType);
    }

    public partial class AMDocumentUIClass
    {
        extern int IAMEdmUICache.Status { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        extern bool IAMEdmUICache.IsAmfs { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern string IAMEdmUICache.get_Location(int SyncType);
    }
}
