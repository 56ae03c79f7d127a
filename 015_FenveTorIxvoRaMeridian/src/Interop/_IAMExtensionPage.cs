/*
 * Declares the COM interface for an extension page. InitWithData hands in a host object as an
 * IDispatch pointer, and ReleaseData is its matching call. The page reports Visible and CanApply,
 * and OnShow, ApplyChanges and SetEditMode carry the host's show and edit-mode signals.
 */
using FenveTor.IxvoRa.Interop.AMOmlUI;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Meridian.Interop
{
    [Guid("E9B7F4F3-443C-11D3-A415-00E0291B82AD")]
    [ComImport]
    internal interface _IAMExtensionPage
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743808)]
        void InitWithData([MarshalAs(UnmanagedType.IDispatch)] [In] object ExtensionHost);

        [DispId(1610743809)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ReleaseData();

        [DispId(1610743810)]
        bool Visible { [DispId(1610743810)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(1610743811)]
        bool CanApply { [DispId(1610743811)] [MethodImpl(MethodImplOptions.InternalCall)] get; }

        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnShow([In] bool bFirstShow);

        /// <summary>
        /// EditMode is a PPEDITMODES value passed in by value, so the page cannot change the
        /// caller's copy.
        /// </summary>
        [DispId(1610743813)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ApplyChanges([In] PPEDITMODES EditMode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743814)]
        void SetEditMode([In] PPEDITMODES EditMode);

        [DispId(1610743815)]
        object Icon { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(1610743815)] [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }
}
