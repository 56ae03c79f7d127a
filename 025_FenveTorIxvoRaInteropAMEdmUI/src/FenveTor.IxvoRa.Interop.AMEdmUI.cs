/*
 * Declares a managed wrapper that lets .NET code create a COM class and call into it. ComImport
 * and the Guid make "new AMDocumentTemplateUIClass()" create the COM object registered under that
 * CLSID. Every extern member marked InternalCall has no managed body, so the runtime routes each
 * call to the matching interface on that COM object. ClassInterfaceType.None means no class
 * interface is generated, so callers reach the members through the five implemented interfaces or
 * through this class's own declarations.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System.Runtime.InteropServices;
    
    
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("64C26B69-E3F2-11D1-B8EC-000021705370")]
    public partial class AMDocumentTemplateUIClass : FenveTor.IxvoRa.Interop.AMEdmUI.AMDocumentTemplateUI, FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmUIPersist, FenveTor.IxvoRa.Interop.AMOmlUI.IAMUIStorage, FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmUIEdit, FenveTor.IxvoRa.Interop.AMEdmUI.IAMEdmUICache {
        /// <summary>
        /// Both arguments are marshalled as IDispatch pointers. The second is optional, and
        /// IDispatchConstant lets a caller leave it out so that an IDispatch-typed default is
        /// passed in its place.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Init([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object lpDispatch, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] [System.Runtime.CompilerServices.IDispatchConstant()] object lpAMServices);
        
        /// <summary>
        /// lpvOption is passed by reference as a VARIANT (UnmanagedType.Struct on an object), so
        /// the COM side may write a value back into the caller's variable.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void New([System.Runtime.InteropServices.In()] int hContainerWnd, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object lpvOption);
        
        /// <summary>
        /// This is the public virtual form of IsEmpty. The explicit IAMUIStorage.IsEmpty below is a
        /// separate slot, so which one runs depends on whether the reference is typed as the class
        /// or as IAMUIStorage.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsEmpty();
        
        /// <summary>
        /// The path is marshalled as a BSTR, and the optional CallBack is passed as a plain COM
        /// interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void LoadFromFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrSrcFile, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOmlUI.IAMCallBack CallBack);
        
        /// <summary>
        /// Takes the same arguments as LoadFromFile: a BSTR destination path and an optional
        /// IAMCallBack interface pointer.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveToFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDstFile, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Optional()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] FenveTor.IxvoRa.Interop.AMOmlUI.IAMCallBack CallBack);
        
        /// <summary>
        /// Read-only property whose getter returns a raw IUnknown wrapped as object, so callers
        /// must cast it to the interface they need.
        /// </summary>
        public virtual extern object Storage {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)]
            get;
        }
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Clean();
        
        /// <summary>
        /// This explicit implementation is reached only through an IAMUIStorage reference and is
        /// not visible on the class type itself.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool FenveTor.IxvoRa.Interop.AMOmlUI.IAMUIStorage.IsEmpty();
        
        /// <summary>
        /// A read-write int passed by value in both directions; the setter takes the value as an
        /// [In] parameter only.
        /// </summary>
        public virtual extern int Options {
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.In()]
            set;
        }
        
        /// <summary>
        /// Takes the same int container-handle argument as New and ImportFile.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Run([System.Runtime.InteropServices.In()] int hContainerWnd);
        
        /// <summary>
        /// The defaults (show the dialog, empty path and empty title) are compiled into each
        /// calling site, so a caller that leaves them out still passes those values to COM
        /// explicitly.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ImportFile([System.Runtime.InteropServices.In()] int hContainerWnd, [System.Runtime.InteropServices.In()] bool boolShowDialog = true, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFileToImport = "", [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDlgTitle = "");
        
        /// <summary>
        /// SyncType is 0 when omitted. Like the other defaults, it is fixed at the call site when
        /// that code is compiled.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Sync([System.Runtime.InteropServices.In()] int SyncType = 0);
        
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Empty();
    }
}
