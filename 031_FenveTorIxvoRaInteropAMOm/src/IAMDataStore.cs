/*
 * Declares four versions of a COM data-store interface, each bound through IUnknown vtables and
 * each with its own GUID. Callers read a store's name, address, creation date and server, create,
 * list, count and destroy sections, and run upgrades. Each later version derives from the one
 * before and repeats all of its base's members in the same order before adding its own. A .NET
 * ComImport interface does not carry its base's slots, so the declaration order here is the vtable
 * layout.
 */
namespace FenveTor.IxvoRa.Interop.AMOm {
    using System.Reflection;
    using System.Runtime.InteropServices;
    
    [Guid("67CB6C00-B4AD-21D1-A75C-002018345407")]
    [ComImport()]
    [DefaultMember("Name")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface IAMDataStore {
        [DispId(0)]
        string Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678273)]
        string Address {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The history flag is an int rather than a bool, and it becomes 1 when a caller omits it.
        /// </summary>
        void CreateSection([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] int fMaintainHistory = 1);
        
        void DestroySection([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        /// <summary>
        /// The section list comes back as a VARIANT marshaled to object, so its concrete type is
        /// known only at run time.
        /// </summary>
        [DispId(1610678278)]
        object InstalledSections {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(1610678282)]
        IAMServer AMServer {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// The CLSID is passed by ref, so the COM method receives a pointer to the caller's GUID.
        /// </summary>
        void ResetRegisterBehavior([In()] ref System.Guid CLSID);
        
        [DispId(1610678284)]
        System.DateTime CreationDate {
            get;
        }
        
        [DispId(1610678288)]
        int NumSections {
            get;
        }
        
        void Upgrade();
    }
    
    [Guid("67CB6C00-B4AD-21D2-A75C-002018345407")]
    [ComImport()]
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface IAMDataStore2 : IAMDataStore {
        [DispId(0)]
        string Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678273)]
        string Address {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        void CreateSection([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] int fMaintainHistory = 1);
        
        void DestroySection([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(1610678278)]
        object InstalledSections {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(1610678282)]
        IAMServer AMServer {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        void ResetRegisterBehavior([In()] ref System.Guid CLSID);
        
        [DispId(1610678284)]
        System.DateTime CreationDate {
            get;
        }
        
        [DispId(1610678288)]
        int NumSections {
            get;
        }
        
        void Upgrade();
        
        /// <summary>
        /// The work-isolation mode comes before the history flag, so a positional call carried over
        /// from CreateSection must put the new argument second.
        /// </summary>
        void CreateSectionEx([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] int fWorkIsolationMode, [In()] int fMaintainHistory = 1);
    }
    
    [Guid("F405294D-7CA4-47D9-963C-1DE2DB0065CE")]
    [ComImport()]
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface IAMDataStore3 : IAMDataStore2 {
        [DispId(0)]
        string Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678273)]
        string Address {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        void CreateSection([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] int fMaintainHistory = 1);
        
        void DestroySection([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(1610678278)]
        object InstalledSections {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(1610678282)]
        IAMServer AMServer {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        void ResetRegisterBehavior([In()] ref System.Guid CLSID);
        
        [DispId(1610678284)]
        System.DateTime CreationDate {
            get;
        }
        
        [DispId(1610678288)]
        int NumSections {
            get;
        }
        
        void Upgrade();
        
        void CreateSectionEx([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] int fWorkIsolationMode, [In()] int fMaintainHistory = 1);
        
        /// <summary>
        /// Gives the section count as a plain method alongside the NumSections property, which
        /// stays in its earlier slot.
        /// </summary>
        int GetNumSections();
        
        /// <summary>
        /// The restricted and hidden flags keep this method and GetDataStoreStates from being shown
        /// in type-library browsers and from being called by scripting languages. Their slots still
        /// exist, so they must stay in place.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        void UpgradeOML();
        
        /// <summary>
        /// The state comes back as a raw unsigned integer, and this interface gives no names for
        /// its bits or values.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        uint GetDataStoreStates();
    }
    
    [Guid("B97B8899-F841-411E-8285-8E21BC77BB52")]
    [ComImport()]
    [DefaultMember("Name")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public partial interface IAMDataStore4 : IAMDataStore3 {
        [DispId(0)]
        string Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678273)]
        string Address {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        void CreateSection([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] int fMaintainHistory = 1);
        
        void DestroySection([In()] [MarshalAs(UnmanagedType.BStr)] string Name);
        
        [DispId(1610678278)]
        object InstalledSections {
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
        }
        
        [DispId(1610678282)]
        IAMServer AMServer {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        void ResetRegisterBehavior([In()] ref System.Guid CLSID);
        
        [DispId(1610678284)]
        System.DateTime CreationDate {
            get;
        }
        
        [DispId(1610678288)]
        int NumSections {
            get;
        }
        
        void Upgrade();
        
        void CreateSectionEx([In()] [MarshalAs(UnmanagedType.BStr)] string Name, [In()] int fWorkIsolationMode, [In()] int fMaintainHistory = 1);
        
        int GetNumSections();
        
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        void UpgradeOML();
        
        [TypeLibFunc(TypeLibFuncFlags.FRestricted | TypeLibFuncFlags.FHidden)]
        uint GetDataStoreStates();
    }
}
