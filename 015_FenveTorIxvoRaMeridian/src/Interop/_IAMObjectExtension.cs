/*
 * Declares the COM interface an object extension implements. It supplies wizard pages, computes a
 * display name and a location, and is called before and after wizard, rename, delete and invoke
 * steps. Each Before method takes an Abort flag by reference so the implementation can hand a
 * value back to the caller, while the After methods take no arguments.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("EDE2C5E0-FA86-11D3-A4FB-00E0291B82AD")]
    [ComImport]
    internal interface _IAMObjectExtension
    {
        object WizardPages
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get;
        }

        /// <summary>
        /// The computed name is returned as a BSTR. Valid is an out parameter, so a managed
        /// implementation must assign it on every path.
        /// </summary>
        [DispId(1610743809)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string CalculateDisplayName(out bool Valid);

        [DispId(1610743810)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string CalculateLocation([In] [MarshalAs(UnmanagedType.BStr)] string DefaultLocation, out bool Valid);

        /// <summary>
        /// All three flags are passed by reference, so the implementation can both read them and
        /// change them.
        /// </summary>
        [DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeWizard([In] [Out] ref bool CalculateDisplayName, [In] [Out] ref bool CaculateLocation, [In] [Out] ref bool Abort);

        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterWizard();

        [DispId(1610743813)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeRename([In] [MarshalAs(UnmanagedType.BStr)] string NewName, [In] [Out] ref bool Abort);

        [DispId(1610743814)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterRename();

        [DispId(1610743815)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeDelete([In] [Out] ref bool Abort);

        [DispId(1610743816)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AfterDelete();

        /// <summary>
        /// Verb is marshalled as a VARIANT, so it can carry any automation value.
        /// </summary>
        [DispId(1610743817)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BeforeInvoke([In] [MarshalAs(UnmanagedType.Struct)] object Verb, [In] [Out] ref bool Abort);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743818)]
        void AfterInvoke();
    }
}
