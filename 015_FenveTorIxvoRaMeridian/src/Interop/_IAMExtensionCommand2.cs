/*
 * Redeclares the command contract under a new GUID with the same first five members and dispatch
 * IDs, then adds a submenu name, wizard pages, and a pair of calls before and after a wizard. This
 * interface does not inherit _IAMExtensionCommand, so the shared members are listed again here in
 * the same order to keep their vtable slots matching.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("12E95D1B-428E-4587-8461-4F62ACEC66D2")]
    [ComImport]
    internal interface _IAMExtensionCommand2
    {
        [DispId(1610743808)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610743808)] get; }

        [DispId(1610743809)]
        string Caption { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610743809)] get; }

        [DispId(1610743810)]
        int Flags { [DispId(1610743810)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(1610743811)]
        object Icon { [DispId(1610743811)] [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Execute();

        [DispId(1610809344)]
        string SubMenu { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] [DispId(1610809344)] get; }

        [DispId(1610809345)]
        object WizardPages { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1610809345)] get; }

        /// <summary>
        /// Abort is passed in and out by reference, so the caller reads back whatever value the
        /// implementation leaves in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        void BeforeWizard([In] [Out] ref bool Abort);

        [DispId(1610809347)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterWizard();
    }
}
