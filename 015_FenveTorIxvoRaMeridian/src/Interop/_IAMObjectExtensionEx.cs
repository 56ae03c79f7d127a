/*
 * Extends _IAMObjectExtension under a new GUID with BeforeWizardEx, which also passes a parent
 * folder. Every base member is declared again, in the same order and with the same dispatch IDs,
 * because a ComImport interface's vtable holds only its own declared members. BeforeWizardEx lands
 * in the slot after AfterInvoke only if this list matches the base exactly.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("D4E894F4-E5F2-4816-9398-54D837ACE6D7")]
    [ComImport]
    internal interface _IAMObjectExtensionEx : _IAMObjectExtension
    {
        /// <summary>
        /// These are redeclared without new, so in C# they hide the base members, while COM sees
        /// one flat list of slots.
        /// </summary>
        object WizardPages
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(1610743808)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string CalculateDisplayName(out bool Valid);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CalculateLocation([In] [MarshalAs(UnmanagedType.BStr)] string DefaultLocation, out bool Valid);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743811)]
        void BeforeWizard([In] [Out] ref bool CalculateDisplayName, [In] [Out] ref bool CaculateLocation, [In] [Out] ref bool Abort);

        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterWizard();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        void BeforeRename([In] [MarshalAs(UnmanagedType.BStr)] string NewName, [In] [Out] ref bool Abort);

        [DispId(1610743814)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterRename();

        [DispId(1610743815)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeDelete([In] [Out] ref bool Abort);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743816)]
        void AfterDelete();

        [DispId(1610743817)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeInvoke([In] [MarshalAs(UnmanagedType.Struct)] object Verb, [In] [Out] ref bool Abort);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743818)]
        void AfterInvoke();

        /// <summary>
        /// ParentFolder arrives as an IDispatch pointer. The three flags are passed by reference,
        /// so the caller sees the values the implementation leaves in them. The dispatch ID starts
        /// a range 65536 above that of the inherited members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        void BeforeWizardEx([MarshalAs(UnmanagedType.IDispatch)] [In] object ParentFolder, [In] [Out] ref bool CalculateDisplayName, [In] [Out] ref bool CalculateLocation, [In] [Out] ref bool Abort);
    }
}
