/*
 * Declares the managed view of a dual COM interface for a combo box control, so .NET code calls it
 * through a runtime-created proxy instead of implementing it. ComImport and InternalCall make the
 * runtime supply every body, the GUID identifies the interface when an object is cast to it, and
 * each DispId selects the member for late-bound calls.
 */
using System;
using System.Runtime.InteropServices;
using mshtml;
using System.Runtime.CompilerServices;

namespace FenveTor.IxvoRa.Interop.AMAutoCtrl
{
    /// <summary>
    /// With no InterfaceType attribute the interface is treated as dual, so declaration order fixes
    /// the vtable slot each method calls; moving, inserting or removing a member shifts the calls
    /// after it onto a different native method.
    /// </summary>
    [Guid("E80ADE0A-CD3F-492E-8349-5A48F3D73CCF"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IAMComboBox
    {
        /// <summary>
        /// These methods lack PreserveSig, so the runtime checks the native HRESULT and turns a
        /// failure code into an exception; the int returned here is the method's retval, not the
        /// HRESULT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        int GetCount();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        int GetCurSel();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        int SetCurSel([In] int lSel);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        int GetLocale();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        int SetLocale([In] int lLCID);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        int GetTopIndex();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        int SetTopIndex([In] int lIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        int GetHorizontalExtent();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void SetHorizontalExtent([In] int lExt);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        int GetDroppedWidth();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        int SetDroppedWidth([In] int lWidth);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        int GetEditSel();
        /// <summary>
        /// A bool parameter or return in this interface is marshaled as a COM VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        bool SetEditSel([In] int lStartChar, [In] int lEndChar);
        /// <summary>
        /// The text comes back as a BSTR that the marshaler converts to a managed string, while the
        /// int result is returned separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        int GetLBText([In] int lIndex, [MarshalAs(UnmanagedType.BStr)] out string bstrText);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        int GetLBTextLen([In] int lIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        int GetItemHeight([In] int lIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        int SetItemHeight([In] int lIndex, [In] int lItemHeight);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        bool GetExtendedUI();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        int SetExtendedUI([In] bool bExtUI);
        /// <summary>
        /// tagRECT comes from the mshtml interop assembly and is filled in by the callee, since it
        /// is an out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
        void GetDroppedControlRect(out tagRECT prect);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
        bool GetDroppedState();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
        int InitStorage([In] int lItems, [In] int lBytes);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(24)]
        void ResetContent();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(25)]
        bool LimitText([In] int lMaxChars);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
        void ShowDropDown([In] bool bShow);
        /// <summary>
        /// Managed strings passed to this and the methods below are marshaled as BSTRs for the
        /// duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
        int AddString([In, MarshalAs(UnmanagedType.BStr)] string bstrString);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(28)]
        int DeleteString([In] int lIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(29)]
        int InsertString([In] int lIndex, [In, MarshalAs(UnmanagedType.BStr)] string bstrString);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
        int Dir([In] int lAttr, [In, MarshalAs(UnmanagedType.BStr)] string bstrWildCard);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(31)]
        int FindString([In] int lStartAfter, [In, MarshalAs(UnmanagedType.BStr)] string bstrString);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
        int FindStringExact([In] int lStartAfter, [In, MarshalAs(UnmanagedType.BStr)] string bstrString);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
        int SelectString([In] int lStartAfter, [In, MarshalAs(UnmanagedType.BStr)] string bstrString);
    }
}
