// Types of the AMLink type library that this part's interfaces and its callers (020, 042) use but
// that were not shipped with it: the base interfaces, the coclass interfaces and coclasses, the
// browser source interface with its delegates, and the enums. Each is derived from what the part
// holds (derived interfaces, the sink helper, the event provider) and from the callers.
// Where the shipped code gives no IID or CLSID, a fixed name-based one stands in.
namespace FenveTor.IxvoRa.Interop.AMLink
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    // Base interfaces. The derived interfaces redeclare the base members they share ("new").
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1A01"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkObject
    {
    }

    /// <summary>
    /// Declared dual, so late-bound callers reach its members through the DispId numbers and
    /// early-bound callers through the vtable. For a ComImport interface the declaration order sets
    /// the vtable slots, so these members must not be reordered.
    /// </summary>
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1A02"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkProperty : IAMLinkObject
    {
        /// <summary>
        /// C# exposes this as this[name], but IndexerName gives the accessors the metadata names
        /// get_CustomProperty and set_CustomProperty. Values travel as VARIANTs because of
        /// UnmanagedType.Struct.
        /// </summary>
        [IndexerName("CustomProperty"), DispId(2)]
        object this[[In, MarshalAs(UnmanagedType.BStr)] string bsPropName] { [return: MarshalAs(UnmanagedType.Struct)] [DispId(2)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(2)] set; }
        [DispId(11)]
        string AppName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(11)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(11)] set; }
        [DispId(12)]
        string AMName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(12)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(12)] set; }
        /// <summary>
        /// Value is a VARIANT, so any boxed value the server accepts can be set, and a read may
        /// return any boxed type.
        /// </summary>
        [DispId(14)]
        object Value { [return: MarshalAs(UnmanagedType.Struct)] [DispId(14)] get; [param: In, MarshalAs(UnmanagedType.Struct)] [DispId(14)] set; }
        [DispId(15)]
        bool IsValid { [DispId(15)] get; }
        [DispId(16)]
        bool IsChanged { [DispId(16)] get; }
        /// <summary>
        /// DispId 17 follows IsChanged's 16, so the DispIds of this interface run 2, then 11 to 17
        /// with 13 unused.
        /// </summary>
        [DispId(17)]
        void Clear();
    }

    /// <summary>
    /// Declares no members of its own, so code holding one can use it only after a cast to a
    /// derived interface, which the runtime does by QueryInterface.
    /// </summary>
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1A03"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkDocAddress : IAMLinkObject
    {
    }

    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1A04"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkDocAttributes : IAMLinkObject
    {
    }

    // IAMLinkDocument16 is not used; IAMLinkDocument18 derives from 17, whose members it redeclares.
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1A05"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkDocument17 : IAMLinkDocument15
    {
    }

    // Reference type: which kind of reference a query returns, and how it behaves.
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1A06"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IAMLinkReferenceType : IAMLinkObject
    {
        /// <summary>
        /// InternalName and DisplayName are separate BSTR properties, so setting one leaves the
        /// other unchanged.
        /// </summary>
        [DispId(11)]
        string InternalName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(11)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(11)] set; }
        [DispId(12)]
        string DisplayName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(12)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(12)] set; }
        /// <summary>
        /// The value is an amlinkRefTypeBeh, so either of a value's two enum names may be assigned.
        /// </summary>
        [DispId(13)]
        amlinkRefTypeBeh Behavior { [DispId(13)] get; [param: In] [DispId(13)] set; }
    }

    // Members the callers reach on the earliest interfaces.
    public partial interface IAMLinkWorkSpace
    {
        /// <summary>
        /// The DispIds of the members added here start at 0x20 (32).
        /// </summary>
        [DispId(0x20)]
        void InitialiseEx([In] amlinkAccessMode AccessMode);
        /// <summary>
        /// Written as a method, so C# callers pass the feature and its VARIANT value as arguments
        /// instead of using indexer syntax.
        /// </summary>
        [DispId(0x21)]
        void set_FeatureValue([In] amlinkFeature Feature, [In, MarshalAs(UnmanagedType.Struct)] object Value);
        /// <summary>
        /// The result is typed as AMLinkObject, whose interface declares nothing. A caller must
        /// cast it to the interface that matches ObjectType, and that cast is a QueryInterface that
        /// throws InvalidCastException when the object lacks the interface.
        /// </summary>
        [DispId(0x22)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkObject CreateAMLinkObject([In] amlinkObjectType ObjectType);
        /// <summary>
        /// Returns the coclass interface AMLinkDocument, so the result exposes everything
        /// IAMLinkDocument21 declares.
        /// </summary>
        [DispId(0x23)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkDocument GetAMLinkDocFromPath([In, MarshalAs(UnmanagedType.BStr)] string Path);
    }

    public partial interface IAMLinkDocument
    {
        /// <summary>
        /// RefTypes is passed as a collection interface. Building it with new
        /// AMLinkObjectCollection() creates AMLinkObjectCollectionClass through the CoClass link.
        /// </summary>
        [DispId(0x20)]
        [return: MarshalAs(UnmanagedType.Interface)]
        AMLinkReferenceCollection GetReferencesFromDbase([In, MarshalAs(UnmanagedType.Interface)] AMLinkObjectCollection RefTypes, [In] bool Parents);
    }

    public partial interface IAMLinkReference
    {
        /// <summary>
        /// Read-only; no setter is declared, so the reference's target cannot be changed through
        /// this interface.
        /// </summary>
        [DispId(0x13)]
        AMLinkDocument Target { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x13)] get; }
    }

    // Coclass interfaces: each names its coclass and its default interface.
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1A01")]
    public interface AMLinkObject : IAMLinkObject { }

    /// <summary>
    /// Because of CoClass, C# allows new AMLinkObjectCollection(), which creates an instance of
    /// AMLinkObjectCollectionClass by its CLSID.
    /// </summary>
    [ComImport, Guid("2E69107C-1C43-4FED-97BE-E5C6C377A0D5"), CoClass(typeof(AMLinkObjectCollectionClass))]
    public interface AMLinkObjectCollection : IAMLinkObjectCollection { }

    /// <summary>
    /// Uses the same IID as IAMLinkReferenceType, so a cast to either asks the server for the same
    /// interface.
    /// </summary>
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1A06"), CoClass(typeof(AMLinkReferenceTypeClass))]
    public interface AMLinkReferenceType : IAMLinkReferenceType { }

    [ComImport, Guid("8C0C57A5-C589-4B56-8769-458F4FE673A0"), CoClass(typeof(AMLinkReferenceClass))]
    public interface AMLinkReference : IAMLinkReference2 { }

    [ComImport, Guid("FE542411-66CE-47F2-A469-95E1B4DB1E8A"), CoClass(typeof(AMLinkReferenceCollectionClass))]
    public interface AMLinkReferenceCollection : IAMLinkReferenceCollection1
    {
        /// <summary>
        /// DispId 0 makes this the default member, so late-bound callers can index the collection
        /// directly. Items come back as AMLinkObject and need a cast before their members can be
        /// used.
        /// </summary>
        [DispId(0)]
        AMLinkObject this[[In] int lIndex] { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0)] get; }
    }

    [ComImport, Guid("F3A8A254-7D23-4DCF-939E-A130063E817C"), CoClass(typeof(AMLinkDocumentClass))]
    public interface AMLinkDocument : IAMLinkDocument21 { }

    /// <summary>
    /// Combines the workspace calls with the browser events. Adding a handler to one of its events
    /// goes through IAMLinkBrowserEvents_EventProvider rather than to the COM object itself.
    /// </summary>
    [ComImport, Guid("A61A604B-543F-4B4F-ACD1-70FEAA286FD7"), CoClass(typeof(AMLinkWorkSpaceClass))]
    public interface AMLinkWorkSpace : IAMLinkWorkSpace24, IAMLinkBrowserEvents_Event { }

    // Coclasses of the AMLink COM server (part of the vault host). The runtime forwards every call to
    // the server object through its interfaces (QueryInterface), so the classes declare no members.
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1B01"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMLinkWorkSpaceClass { }

    /// <summary>
    /// new AMLinkDocument() creates this class through the CoClass link on the AMLinkDocument
    /// interface.
    /// </summary>
    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1B02"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMLinkDocumentClass { }

    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1B03"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMLinkReferenceTypeClass { }

    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1B04"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMLinkReferenceClass { }

    [ComImport, Guid("A3C0B1C6-2F2E-5B7C-9E7A-6A1D0C4B1B05"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class AMLinkReferenceCollectionClass { }

    // The browser's source interface (IID as the event provider looks it up) and its .NET event view.
    [ComImport, Guid("2444BCB7-0AC5-4D84-AAA2-DCFFAC36904C"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface IAMLinkBrowserEvents
    {
        /// <summary>
        /// The server passes c by reference, so whatever the handlers leave in it is returned to
        /// the server.
        /// </summary>
        [DispId(1)]
        void OnCanExecuteCommand([In, MarshalAs(UnmanagedType.IDispatch)] object a, [In] amlinkBrowserCommands b, [In, Out] ref bool c);
        [DispId(2)]
        void OnExecuteCommand([In, MarshalAs(UnmanagedType.IDispatch)] object a, [In, MarshalAs(UnmanagedType.Struct)] object b, [In] amlinkBrowserCommands c, [In, Out] ref bool d);
        [DispId(3)]
        void OnSelectionChange([In, MarshalAs(UnmanagedType.IDispatch)] object a, [In, MarshalAs(UnmanagedType.Struct)] object b);
        /// <summary>
        /// b is an in-out VARIANT, so the handler's value goes back to the server.
        /// </summary>
        [DispId(4)]
        void OnItemExpand([In, MarshalAs(UnmanagedType.IDispatch)] object a, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object b);
    }

    /// <summary>
    /// ComEventInterface ties these .NET events to the source interface and names the provider that
    /// the runtime creates on the first subscription.
    /// </summary>
    [ComEventInterface(typeof(IAMLinkBrowserEvents), typeof(IAMLinkBrowserEvents_EventProvider)), ComVisible(false)]
    public interface IAMLinkBrowserEvents_Event
    {
        event IAMLinkBrowserEvents_OnCanExecuteCommandEventHandler OnCanExecuteCommand;
        event IAMLinkBrowserEvents_OnExecuteCommandEventHandler OnExecuteCommand;
        event IAMLinkBrowserEvents_OnSelectionChangeEventHandler OnSelectionChange;
        event IAMLinkBrowserEvents_OnItemExpandEventHandler OnItemExpand;
    }

    /// <summary>
    /// c is out here while the source method has ref bool. A handler therefore cannot read the
    /// incoming value and must assign c before returning.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMLinkBrowserEvents_OnCanExecuteCommandEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object a, [In] amlinkBrowserCommands b, out bool c);
    [ComVisible(false)]
    public delegate void IAMLinkBrowserEvents_OnExecuteCommandEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object a, [In] object b, [In] amlinkBrowserCommands c, out bool d);
    [ComVisible(false)]
    public delegate void IAMLinkBrowserEvents_OnSelectionChangeEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object a, [In] object b);
    /// <summary>
    /// b is out, so the handler must supply the expanded value rather than change the one passed
    /// in.
    /// </summary>
    [ComVisible(false)]
    public delegate void IAMLinkBrowserEvents_OnItemExpandEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object a, out object b);

    // The collection's default member, seen through the interface's get_Item, is the indexer.
    public partial class AMLinkObjectCollectionClass
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means the runtime supplies the body and
        /// forwards the call to the COM object. Being an explicit implementation, it is reachable
        /// only through IAMLinkObjectCollection.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        extern AMLinkObject IAMLinkObjectCollection.get_Item([In] int lIndex);
    }

    // The sink helper's and the event provider's state, in the form the type library importer gives them.
    public sealed partial class IAMLinkBrowserEvents_SinkHelper : IAMLinkBrowserEvents
    {
        /// <summary>
        /// Each delegate field holds the handler this helper forwards one event to.
        /// </summary>
        public IAMLinkBrowserEvents_OnCanExecuteCommandEventHandler m_OnCanExecuteCommandDelegate;
        public IAMLinkBrowserEvents_OnExecuteCommandEventHandler m_OnExecuteCommandDelegate;
        public IAMLinkBrowserEvents_OnSelectionChangeEventHandler m_OnSelectionChangeDelegate;
        public IAMLinkBrowserEvents_OnItemExpandEventHandler m_OnItemExpandDelegate;
        /// <summary>
        /// The cookie identifying this helper's connection; DisconnectAllSinks passes it to
        /// Unadvise.
        /// </summary>
        public int m_dwCookie;
    }

    internal sealed partial class IAMLinkBrowserEvents_EventProvider : IAMLinkBrowserEvents_Event
    {
        /// <summary>
        /// Held weakly, so the provider alone does not keep the connection point container alive.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        /// <summary>
        /// Every entry is cast to IAMLinkBrowserEvents_SinkHelper when the list is walked, so only
        /// sink helpers may be added to it.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means there is nothing to unadvise; DisconnectAllSinks skips all its work in that
        /// case.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Explicit implementations, so these events exist only through IAMLinkBrowserEvents_Event.
        /// Each accessor hands the delegate to the matching add_ or remove_ method.
        /// </summary>
        event IAMLinkBrowserEvents_OnCanExecuteCommandEventHandler IAMLinkBrowserEvents_Event.OnCanExecuteCommand { add { add_OnCanExecuteCommand(value); } remove { remove_OnCanExecuteCommand(value); } }
        event IAMLinkBrowserEvents_OnExecuteCommandEventHandler IAMLinkBrowserEvents_Event.OnExecuteCommand { add { add_OnExecuteCommand(value); } remove { remove_OnExecuteCommand(value); } }
        event IAMLinkBrowserEvents_OnSelectionChangeEventHandler IAMLinkBrowserEvents_Event.OnSelectionChange { add { add_OnSelectionChange(value); } remove { remove_OnSelectionChange(value); } }
        event IAMLinkBrowserEvents_OnItemExpandEventHandler IAMLinkBrowserEvents_Event.OnItemExpand { add { add_OnItemExpand(value); } remove { remove_OnItemExpand(value); } }

        // Disconnects every sink still advised and drops the connection point.
        private void DisconnectAllSinks()
        {
            // The provider's own monitor guards the sink list and the connection point while they
            // are torn down. Exit in finally releases it even when Unadvise throws.
            System.Threading.Monitor.Enter(this);
            try
            {
                // A second call finds null here and does nothing, so repeated calls are harmless.
                if (m_ConnectionPoint != null)
                {
                    foreach (IAMLinkBrowserEvents_SinkHelper helper in m_aEventSinkHelpers)
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    m_aEventSinkHelpers.Clear();
                    // Releases the runtime's reference to the connection point before the field is
                    // cleared.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    }

    // Enums. 020 uses the amlot_/amlac_/amlf_/amlrb_ names, 042 the amlinkXxx names; both name one value.
    public enum amlinkObjectType
    {
        /// <summary>
        /// Each value carries two names with the same number, so a switch over this enum can have a
        /// case label for only one of them.
        /// </summary>
        amlot_Collection = 1,
        amlinkObjectTypeCollection = 1,
        amlot_ReferenceType = 2,
        amlinkObjectTypeReferenceType = 2,
    }

    /// <summary>
    /// ReadOnly is 0, so it is also default(amlinkAccessMode) for an unset value passed to
    /// InitialiseEx.
    /// </summary>
    public enum amlinkAccessMode
    {
        amlac_ReadOnly = 0,
        amlinkAccessReadOnly = 0,
        amlac_Secure = 1,
        amlinkAccessSecure = 1,
    }

    /// <summary>
    /// The feature chosen here decides what the VARIANT value given alongside it in
    /// set_FeatureValue refers to.
    /// </summary>
    public enum amlinkFeature
    {
        amlf_References = 1,
        amlinkFeatureReferences = 1,
        amlf_ParentMatchLevel = 2,
        amlinkFeatureParentMatchLevel = 2,
    }

    /// <summary>
    /// The type of IAMLinkReferenceType.Behavior; both names of a value set the same number.
    /// </summary>
    public enum amlinkRefTypeBeh
    {
        amlrb_normal = 0,
        amlinkRefTypeBehNormal = 0,
        amlrb_copylocal = 1,
        amlinkRefTypeBehCopyLocal = 1,
    }

    /// <summary>
    /// Unlike the enums above, each value here has only the amlinkXxx name.
    /// </summary>
    public enum amlinkLinkMatchLevel
    {
        amlinkLinkMatchExact = 0,
        amlinkLinkMatchExtended = 1,
    }

    // Commands of the browser control that its events ask about; no caller names one.
    public enum amlinkBrowserCommands
    {
    }
}
