/*
 * Wraps the COM level class of a lookup list and exposes it through public members and two
 * explicit interface sets, IAMComplexLookupListLevelEx and IAMComplexLookupListLevelEx2. The two
 * sets declare the same members, and Ex2 adds DefaultFolderAMClass. Every member is extern, so
 * whichever route a caller uses, the runtime forwards the call to the same COM object. A level
 * leads to another through NextLevel and creates branches by name, finding them by name or display
 * name. Its name, id, property definition, branch-point and required flags and icon index are read
 * or written through the interface properties.
 */
namespace FenveTor.IxvoRa.Interop.AMOm
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// AMComplexLookupListLevel Class
    /// </summary>
    [Guid("67CB6D36-B4AD-11D0-A75C-002018345407"), ClassInterface(ClassInterfaceType.None), ComImport]
    public class AMComplexLookupListLevelClass : IAMComplexLookupListLevel, AMComplexLookupListLevel, IAMComplexLookupListLevelEx, IAMComplexLookupListLevelEx2
    {

        // Methods
        [DispId(0x6002000c), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMComplexLookupListLevel NextLevel();
        /// <summary>
        /// Returns an AMComplexLookupListBranch, whose wrapper class offers NewLevel, so levels and
        /// branches can be chained by alternating NewBranch and NewLevel calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x6002000e)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern AMComplexLookupListBranch NewBranch([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Lookup by Name and lookup by DisplayName are separate COM calls; the result for a name
        /// that matches nothing is decided by the COM object.
        /// </summary>
        [DispId(0x6002000f), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern AMComplexLookupListBranch GetBranchWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        /// <summary>
        /// Some of these dispatch id numbers also appear on the lookup list class without clashing,
        /// because dispatch ids are scoped to each dispatch interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] [DispId(0x60020010)]
        public virtual extern AMComplexLookupListBranch GetBranchWithDisplayName([In, MarshalAs(UnmanagedType.BStr)] string DisplayName);

        /// <summary>
        /// These Ex members are reached only through an IAMComplexLookupListLevelEx reference; Name
        /// and ID declare getters only.
        /// </summary>
        extern string IAMComplexLookupListLevelEx.Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern string IAMComplexLookupListLevelEx.DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern string IAMComplexLookupListLevelEx.ID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Property is read and written as an AMPropertyDef interface pointer, so setting it hands
        /// COM a different definition object.
        /// </summary>
        extern AMPropertyDef IAMComplexLookupListLevelEx.Property { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// IsBranchPoint and Required are read-write flags with no MarshalAs, so they use the
        /// default interop marshaling for bool.
        /// </summary>
        extern bool IAMComplexLookupListLevelEx.IsBranchPoint { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// IconIndex is a plain int in both directions and its range is not checked on the managed
        /// side.
        /// </summary>
        extern int IAMComplexLookupListLevelEx.IconIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        extern bool IAMComplexLookupListLevelEx.Required { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// Whether the last level returns null here is decided by the COM object, not this wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        extern AMComplexLookupListLevel IAMComplexLookupListLevelEx.NextLevel();
        /// <summary>
        /// Branches comes back as the same AMTableViewCollection interface type the lookup list
        /// uses for Levels.
        /// </summary>
        extern AMTableViewCollection IAMComplexLookupListLevelEx.Branches { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern AMComplexLookupListBranch IAMComplexLookupListLevelEx.NewBranch([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        extern AMComplexLookupListBranch IAMComplexLookupListLevelEx.GetBranchWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)]
        extern AMComplexLookupListBranch IAMComplexLookupListLevelEx.GetBranchWithDisplayName([In, MarshalAs(UnmanagedType.BStr)] string DisplayName);
        /// <summary>
        /// The Ex2 block repeats every Ex member so that an object held as
        /// IAMComplexLookupListLevelEx2 can reach them; each entry is its own extern binding.
        /// </summary>
        extern string IAMComplexLookupListLevelEx2.Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern string IAMComplexLookupListLevelEx2.DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern string IAMComplexLookupListLevelEx2.ID { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern AMPropertyDef IAMComplexLookupListLevelEx2.Property { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        extern bool IAMComplexLookupListLevelEx2.IsBranchPoint { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern int IAMComplexLookupListLevelEx2.IconIndex { [MethodImpl(MethodImplOptions.InternalCall)] get; [param: In] [MethodImpl(MethodImplOptions.InternalCall)] set; }
        extern bool IAMComplexLookupListLevelEx2.Required { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)]
        extern AMComplexLookupListLevel IAMComplexLookupListLevelEx2.NextLevel();
        /// <summary>
        /// Like the Ex version, Branches here has a getter only, so branches are added through
        /// NewBranch rather than through the collection.
        /// </summary>
        extern AMTableViewCollection IAMComplexLookupListLevelEx2.Branches { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        extern AMComplexLookupListBranch IAMComplexLookupListLevelEx2.NewBranch([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        extern AMComplexLookupListBranch IAMComplexLookupListLevelEx2.GetBranchWithName([In, MarshalAs(UnmanagedType.BStr)] string Name);
        [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall)]
        extern AMComplexLookupListBranch IAMComplexLookupListLevelEx2.GetBranchWithDisplayName([In, MarshalAs(UnmanagedType.BStr)] string DisplayName);
        /// <summary>
        /// The one member that only Ex2 declares: a read-write AMClass interface property that is
        /// reachable only through an IAMComplexLookupListLevelEx2 reference.
        /// </summary>
        extern AMClass IAMComplexLookupListLevelEx2.DefaultFolderAMClass { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.Interface), In] set; }
    }
}
