/*
 * Declares a managed wrapper for one COM document object, identified by the CLSID in its Guid
 * attribute, so .NET code can create it with new and reach it through the thirteen interfaces
 * listed on the class. No member has a managed body. Each extern member marked InternalCall with
 * the Runtime code type becomes a call on the underlying COM object, with arguments converted as
 * its MarshalAs attributes say. Public virtual members serve callers holding the class type, while
 * explicitly implemented copies answer only calls made through a named interface such as
 * IAMEdmUICache2 or IAMDocumentUI5. The declaration holds no fields, so all document state lives
 * in the COM object.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMOmlUI;
    
    
    /// <summary>
    /// CoClass AMDocumentUIClass
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("64C26B6D-E3F2-11D1-B8EC-000021705370")]
    public partial class AMDocumentUIClass : AMDocumentUI, IAMEdmUIPersist, IAMUIStorage, IAMEdmUIEdit, IAMEdmUICache, IAMEdmUICache2, IAMEdmUICache3, IAMDocumentUI, IAMDocumentUI2, IAMDocumentUI3, IAMDocumentUI4, IAMDocumentUI5, IAMDocumentUIText {
        
        /// <summary>
        /// lpDispatch must be an object that exposes IDispatch. Because lpAMServices carries
        /// Optional with IDispatchConstant, a C# caller that omits it passes a DispatchWrapper
        /// around null, so the COM side receives a null dispatch pointer rather than a
        /// missing-argument marker.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Init([In()] [MarshalAs(UnmanagedType.IDispatch)] object lpDispatch, [In()] [Optional()] [MarshalAs(UnmanagedType.IDispatch)] [IDispatchConstant()] object lpAMServices);
        
        /// <summary>
        /// The container window handle travels as a 32-bit int. lpvOption is marshaled as a VARIANT
        /// by reference, so whatever the COM object writes into it comes back in the caller's
        /// variable after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void New([In()] int hContainerWnd, [In()] [Optional()] [MarshalAs(UnmanagedType.Struct)] ref object lpvOption);
        
        /// <summary>
        /// This is the public, implicitly implemented IsEmpty. A call made through an IAMUIStorage
        /// reference does not land here; it goes to the explicit IAMUIStorage.IsEmpty declared
        /// below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual bool IsEmpty();
        
        /// <summary>
        /// The path is handed over as a BSTR that the marshaler allocates and frees around the
        /// call. CallBack is an optional interface parameter, so omitting it passes a null
        /// interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void LoadFromFile([In()] [MarshalAs(UnmanagedType.BStr)] string bstrSrcFile, [In()] [Optional()] [MarshalAs(UnmanagedType.Interface)] IAMCallBack CallBack);
        
        /// <summary>
        /// Uses the same marshaling as LoadFromFile: the destination path goes as a BSTR, and an
        /// omitted CallBack reaches the COM object as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void SaveToFile([In()] [MarshalAs(UnmanagedType.BStr)] string bstrDstFile, [In()] [Optional()] [MarshalAs(UnmanagedType.Interface)] IAMCallBack CallBack);
        
        /// <summary>
        /// The Storage property. The result is a raw IUnknown and must be cast to the wanted interface
        /// by the caller.
        /// </summary>
        public extern virtual object Storage { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        get; }
        
        /// <summary>
        /// Takes no arguments and returns nothing, so any failure can reach the caller only as an
        /// exception raised from the COM HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Clean();
        
        /// <summary>
        /// This explicit implementation is reachable only through a reference typed as
        /// IAMUIStorage, so a cast such as ((IAMUIStorage)doc).IsEmpty() is needed to reach it from
        /// the class type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IAMUIStorage.IsEmpty();
        
        /// <summary>
        /// A read-write integer property; both accessors are separate runtime-forwarded calls to
        /// the COM object.
        /// </summary>
        public extern virtual int Options { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        get;
        
        // The In attribute on the setter's value marks it as input only, so nothing is copied back
        // after the call.
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [param: In()] set; }
        
        /// <summary>
        /// The window handle is passed as a plain int, the same as in New and ImportFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Run([In()] int hContainerWnd);
        
        /// <summary>
        /// The defaults true, "" and "" are compiled into each calling site, not into this method.
        /// Changing them here affects a caller only after that caller is recompiled.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void ImportFile([In()] int hContainerWnd, [In()] bool boolShowDialog = true, [In()] [MarshalAs(UnmanagedType.BStr)] string bstrFileToImport = "", [In()] [MarshalAs(UnmanagedType.BStr)] string bstrDlgTitle = "");
        
        /// <summary>
        /// When SyncType is omitted, the caller passes 0. The IAMEdmUICache2 and IAMEdmUICache3
        /// versions of Sync are separate explicit members below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Sync([In()] int SyncType = 0);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void Empty();

        /// <summary>
        /// A read-only explicit indexer returning a BSTR as string; it is visible only through an
        /// IAMEdmUICache2 reference. The compiler ignores a default value on an explicit
        /// implementation, so callers get whatever default the interface declares.
        /// </summary>
        extern string IAMEdmUICache2.this[[In()] int SyncType = 0] {
            // The return value arrives as a BSTR; the marshaler copies it into a managed string
            // and frees the native one.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// A read-only integer status that exists only on the IAMEdmUICache2 interface view.
        /// </summary>
        extern int IAMEdmUICache2.Status {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// This has the same signature as the public Sync, but a call through IAMEdmUICache2 is
        /// sent through that interface's own vtable rather than through the public member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMEdmUICache2.Sync([In()] int SyncType = 0);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMEdmUICache2.Empty();
        
        /// <summary>
        /// A read-only flag that exists only through IAMEdmUICache2, with a matching copy under
        /// IAMEdmUICache3.
        /// </summary>
        extern bool IAMEdmUICache2.IsAmfs {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// ComAliasName only records the type library's name for AMLOCKTYPE and does not change how
        /// the enum is marshaled. Reserved is sent as 0 unless the caller supplies another value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void SetLock([In()] [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE")] AMLOCKTYPE LockType, [In()] int Reserved = 0);
        
        /// <summary>
        /// Two results come back from one call: the lock type as the return value, and the lock
        /// identifier through the out BSTR, which is assigned to the caller's string when the call
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE")]
        public extern virtual AMLOCKTYPE GetLockInfo([Out()] [MarshalAs(UnmanagedType.BStr)] out string LockID);
        
        /// <summary>
        /// ParentWnd is a window handle passed as int. Reserved defaults to 0 at the calling site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void ShowStatus([In()] int ParentWnd, [In()] int Reserved = 0);

        /// <summary>
        /// IAMEdmUICache3 repeats the members of IAMEdmUICache2. Each interface version needs its
        /// own explicit copy because each has its own vtable on the COM object.
        /// </summary>
        extern string IAMEdmUICache3.this[[In()] int SyncType = 0] {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Same shape as IAMEdmUICache2.Status, reached through the IAMEdmUICache3 interface
        /// pointer.
        /// </summary>
        extern int IAMEdmUICache3.Status {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Reached only through an IAMEdmUICache3 reference; the public Sync is not used for these
        /// calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMEdmUICache3.Sync([In()] int SyncType = 0);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMEdmUICache3.Empty();

        /// <summary>
        /// Same shape as IAMEdmUICache2.IsAmfs, reached through the IAMEdmUICache3 interface
        /// pointer.
        /// </summary>
        extern bool IAMEdmUICache3.IsAmfs {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Locking also appears on IAMEdmUICache3, so these explicit copies of SetLock, GetLockInfo
        /// and ShowStatus serve callers holding that interface instead of the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMEdmUICache3.SetLock([In()] [ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE")] AMLOCKTYPE LockType, [In()] int Reserved = 0);
        
        /// <summary>
        /// Like the public GetLockInfo, this returns the lock type and sets LockID through the out
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: ComAliasName("FenveTor.IxvoRa.Interop.AMEdmUI.AMLOCKTYPE")]
        extern AMLOCKTYPE IAMEdmUICache3.GetLockInfo([Out()] [MarshalAs(UnmanagedType.BStr)] out string LockID);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMEdmUICache3.ShowStatus([In()] int ParentWnd, [In()] int Reserved = 0);
        
        /// <summary>
        /// AMTMBUP_FLAGS selects the update mode. AssID defaults to 0 at the calling site when it
        /// is omitted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void UpdateThumbnail([In()] int hWnd, [In()] AMTMBUP_FLAGS UF, [In()] int AssID = 0);
        
        /// <summary>
        /// The returned BSTR becomes a managed string. The window handle is passed as int, as
        /// elsewhere in the class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string AutoRename([In()] int hWnd);
        
        /// <summary>
        /// A read-only explicit indexer keyed by a window handle and thumbnail flags. It returns a
        /// raw IUnknown wrapper that the caller must cast to the interface it needs.
        /// </summary>
        extern object IAMDocumentUI2.this[[In()] int hWnd, [In()] AMTMBUP_FLAGS UF] {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI2.UpdateThumbnail([In()] int hWnd, [In()] AMTMBUP_FLAGS UF, [In()] int AssID = 0);
        
        /// <summary>
        /// A read-write string property visible only through IAMDocumentUI2. Both accessors marshal
        /// the value as a BSTR.
        /// </summary>
        extern string IAMDocumentUI2.RedFile {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // Optional marks the setter argument as optional in the COM signature; In keeps it
            // one-way.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: Optional()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// A read-only flag available through IAMDocumentUI2 and, as separate copies, through each
        /// later IAMDocumentUI version.
        /// </summary>
        extern bool IAMDocumentUI2.IsRedlinesEmpty {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMDocumentUI2.AutoRename([In()] int hWnd);

        /// <summary>
        /// A write-only int property; it has no getter, so the value cannot be read back through
        /// this interface.
        /// </summary>
        extern int IAMDocumentUI2.Parent {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: Optional()]
            set;
        }

        /// <summary>
        /// Both arguments must expose IDispatch. The result is marshaled as IDispatch and handed
        /// back as a runtime wrapper typed object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public extern virtual object NewDocRef([In()] [MarshalAs(UnmanagedType.IDispatch)] object pDistDoc, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pRefType);
        
        /// <summary>
        /// The input goes as a VARIANT by reference, so the COM object may replace the caller's
        /// value. A second VARIANT comes back as the return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object Replacements([In()] [MarshalAs(UnmanagedType.Struct)] ref object lpvInFileNames);
        
        /// <summary>
        /// IAMDocumentUI3 repeats every IAMDocumentUI2 member and adds NewDocRef and Replacements.
        /// Each entry here forwards through the IAMDocumentUI3 interface pointer.
        /// </summary>
        extern object IAMDocumentUI3.this[[In()] int hWnd, [In()] AMTMBUP_FLAGS UF] {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI3.UpdateThumbnail([In()] int hWnd, [In()] AMTMBUP_FLAGS UF, [In()] int AssID = 0);
        
        extern string IAMDocumentUI3.RedFile {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: Optional()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern bool IAMDocumentUI3.IsRedlinesEmpty {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMDocumentUI3.AutoRename([In()] int hWnd);

        extern int IAMDocumentUI3.Parent {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: Optional()]
            set;
        }
        
        /// <summary>
        /// An explicit copy of the public NewDocRef, used only for calls made through
        /// IAMDocumentUI3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAMDocumentUI3.NewDocRef([In()] [MarshalAs(UnmanagedType.IDispatch)] object pDistDoc, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pRefType);
        
        /// <summary>
        /// An explicit copy of the public Replacements; the caller's VARIANT argument can again be
        /// overwritten by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAMDocumentUI3.Replacements([In()] [MarshalAs(UnmanagedType.Struct)] ref object lpvInFileNames);
        
        /// <summary>
        /// Stream name in, string result out, both marshaled as BSTR. PutStreamFile takes the same
        /// stream name together with a file path.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string GetStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void PutStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File);
        
        /// <summary>
        /// IAMDocumentUI4 repeats the IAMDocumentUI3 members and adds GetStreamFile and
        /// PutStreamFile, each forwarded through the IAMDocumentUI4 pointer.
        /// </summary>
        extern object IAMDocumentUI4.this[[In()] int hWnd, [In()] AMTMBUP_FLAGS UF] {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI4.UpdateThumbnail([In()] int hWnd, [In()] AMTMBUP_FLAGS UF, [In()] int AssID = 0);
        
        extern string IAMDocumentUI4.RedFile {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: Optional()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern bool IAMDocumentUI4.IsRedlinesEmpty {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMDocumentUI4.AutoRename([In()] int hWnd);

        extern int IAMDocumentUI4.Parent {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: Optional()]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAMDocumentUI4.NewDocRef([In()] [MarshalAs(UnmanagedType.IDispatch)] object pDistDoc, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pRefType);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAMDocumentUI4.Replacements([In()] [MarshalAs(UnmanagedType.Struct)] ref object lpvInFileNames);
        
        /// <summary>
        /// Reached only through IAMDocumentUI4; the public GetStreamFile and PutStreamFile serve
        /// callers holding the class type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMDocumentUI4.GetStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI4.PutStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File);
        
        /// <summary>
        /// Returns a raw IUnknown wrapper that the caller must cast. ToWrite is false at the
        /// calling site unless the caller passes true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public extern virtual object GetStream([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] bool ToWrite = false);
        
        /// <summary>
        /// Unlike AddRendition, NewRevision has no default here, so every caller must state it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void PutStreamFileEx([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File, [In()] bool NewRevision);
        
        /// <summary>
        /// NewRevision defaults to true, so a call such as AddRendition(path) passes true without
        /// saying so.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void AddRendition([In()] [MarshalAs(UnmanagedType.BStr)] string File, [In()] bool NewRevision = true);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void DeleteRendition();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void UpdateRendition();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void ExportRendition([In()] [MarshalAs(UnmanagedType.BStr)] string File);

        /// <summary>
        /// Both parameters have defaults, so SetRenditionRedlines() sends the string "0" and true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void SetRenditionRedlines([In()] [MarshalAs(UnmanagedType.BStr)] string File = "0", [In()] bool NewRevision = true);

        /// <summary>
        /// IAMDocumentUI5 repeats all IAMDocumentUI4 members and adds the stream and rendition
        /// members. Each explicit copy below forwards through the IAMDocumentUI5 pointer.
        /// </summary>
        extern object IAMDocumentUI5.this[[In()] int hWnd, [In()] AMTMBUP_FLAGS UF] {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI5.UpdateThumbnail([In()] int hWnd, [In()] AMTMBUP_FLAGS UF, [In()] int AssID = 0);
        
        extern string IAMDocumentUI5.RedFile {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: Optional()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern bool IAMDocumentUI5.IsRedlinesEmpty {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMDocumentUI5.AutoRename([In()] int hWnd);

        extern int IAMDocumentUI5.Parent {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: Optional()]
            set;
        }
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IAMDocumentUI5.NewDocRef([In()] [MarshalAs(UnmanagedType.IDispatch)] object pDistDoc, [In()] [MarshalAs(UnmanagedType.IDispatch)] object pRefType);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IAMDocumentUI5.Replacements([In()] [MarshalAs(UnmanagedType.Struct)] ref object lpvInFileNames);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IAMDocumentUI5.GetStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI5.PutStreamFile([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File);
        
        /// <summary>
        /// An explicit copy of the public GetStream; the explicit form ignores the default here, so
        /// the interface declaration decides what an omitted ToWrite becomes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IAMDocumentUI5.GetStream([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] bool ToWrite = false);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI5.PutStreamFileEx([In()] [MarshalAs(UnmanagedType.BStr)] string StreamName, [In()] [MarshalAs(UnmanagedType.BStr)] string File, [In()] bool NewRevision);

        /// <summary>
        /// A read-only rendition status typed as BC_RENDITION_STATUS, readable only through an
        /// IAMDocumentUI5 reference.
        /// </summary>
        extern BC_RENDITION_STATUS IAMDocumentUI5.RenditionStatus {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// A read-only string property with no public counterpart on the class, so reading it needs
        /// a cast to IAMDocumentUI5.
        /// </summary>
        extern string IAMDocumentUI5.Rendition {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The rendition methods below are explicit copies of the public AddRendition,
        /// DeleteRendition, UpdateRendition and ExportRendition, for callers holding
        /// IAMDocumentUI5.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI5.AddRendition([In()] [MarshalAs(UnmanagedType.BStr)] string File, [In()] bool NewRevision = true);
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI5.DeleteRendition();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI5.UpdateRendition();
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI5.ExportRendition([In()] [MarshalAs(UnmanagedType.BStr)] string File);
        
        /// <summary>
        /// A read-only BSTR property that exists only on IAMDocumentUI5.
        /// </summary>
        extern string IAMDocumentUI5.RenditionRedlines {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// The "0" and true defaults on this explicit copy are ignored by the compiler; calls
        /// through IAMDocumentUI5 take their defaults from that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IAMDocumentUI5.SetRenditionRedlines([In()] [MarshalAs(UnmanagedType.BStr)] string File = "0", [In()] bool NewRevision = true);
        
        /// <summary>
        /// A read-only flag exposed only through IAMDocumentUI5, with no public member on the
        /// class.
        /// </summary>
        extern bool IAMDocumentUI5.HasRenditionRedlines {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// Both arguments are required and are marshaled as BSTRs. Neither has a default, so a call
        /// must supply each one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public extern virtual void AddRenditionToRevision([In()] [MarshalAs(UnmanagedType.BStr)] string FileName, [In()] [MarshalAs(UnmanagedType.BStr)] string RevisionID);
        
        /// <summary>
        /// The pattern string goes out as a BSTR and the result comes back as a VARIANT converted
        /// to object, so the caller must check its runtime type before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object ExtractTags([In()] [MarshalAs(UnmanagedType.BStr)] string RegExp);
    }
}
