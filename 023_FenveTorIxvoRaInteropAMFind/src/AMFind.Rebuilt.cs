using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using FenveTor.IxvoRa.Interop.AMEdm;

namespace FenveTor.IxvoRa.Interop.AMFind
{
    // Coclass interface of AMFindClass: IID of its default interface IAMFindUIEx.
    [ComImport, Guid("0B0B6CF1-4305-4B34-9CDD-EEF5C219976E"), CoClass(typeof(AMFindClass))]
    public partial interface AMFind : IAMFindUIEx, IAMFindUIEvents_Event
    {
    }

    // Coclass interface of AMFindCriteriaUIClass, rebuilt from its interface list; the IID of IAMSearchQueryUI is not known, so it carries none.
    [CoClass(typeof(AMFindCriteriaUIClass))]
    public partial interface AMFindCriteriaUI : IAMSearchQueryUI
    {
    }

    // Coclass interface of AMPropertyFiltersUIClass, rebuilt from its interface list; the IID of IAMPropertyFiltersUI is not known, so it carries none.
    [CoClass(typeof(AMPropertyFiltersUIClass))]
    public partial interface AMPropertyFiltersUI : IAMPropertyFiltersUI
    {
    }

    // Coclass interface of BCFolderFindClass: IID of its default interface IAMFindUIEx.
    [ComImport, Guid("0B0B6CF1-4305-4B34-9CDD-EEF5C219976E"), CoClass(typeof(BCFolderFindClass))]
    public partial interface BCFolderFind : IAMFindUIEx, IAMFindUIEvents_Event
    {
    }

    // Rebuilt from the interface list of AMPropertyFiltersUIClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMPropertyFiltersUI
    {
        void Init([In, MarshalAs(UnmanagedType.IDispatch)] object PropFilters, [In, MarshalAs(UnmanagedType.IDispatch)] object Services);
    }

    // Rebuilt from the interface list of AMFindCriteriaUIClass; its IID and DispIds are not known, so it carries none.
    public partial interface IAMSearchQueryUI
    {
        void UpdateFolderSearchQuery([In, Out, MarshalAs(UnmanagedType.Interface)] ref IAMFolderSearchQuery2 ppSQ, [In, Optional, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository);
        void set_Repository([In, MarshalAs(UnmanagedType.IDispatch)] object newVal, bool p1);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMDocumentFilter get_DocumentTypeFilters([In, Optional, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository);
        [return: MarshalAs(UnmanagedType.Interface)]
        IAMDocRefView get_ReferenceFilters([In, Optional, MarshalAs(UnmanagedType.Interface)] AMDocumentRepository Repository);
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_VaultList();
        void set_VaultList([In, MarshalAs(UnmanagedType.Struct)] ref object pVal);
        void SaveAsXML([In, Out, MarshalAs(UnmanagedType.Struct)] ref object pResult);
        void LoadFromXML([In, MarshalAs(UnmanagedType.Struct)] ref object pXML);
        void PutAllProperties([In, MarshalAs(UnmanagedType.Struct)] ref object pData);
        void PutPreferredProperties([In, MarshalAs(UnmanagedType.Struct)] ref object pData);
    }

    // Rebuilt from the interface lists of AMFindClass, AMFindCriteriaUIClass, BCFolderFindClass; its IID and DispIds are not known, so it carries none.
    public partial interface IBCSearchScope
    {
    }

    // Rebuilt from IAMFindUIEvents_EventProvider; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(IAMFindUIEvents), typeof(IAMFindUIEvents_EventProvider))]
    public partial interface IAMFindUIEvents_Event
    {
        event IAMFindUIEvents_OnQueryReadyEventHandler OnQueryReady;
        event IAMFindUIEvents_OnCommandEventHandler OnCommand;
    }


    // The events AMFindClass lists IAMFindUIEvents_Event for.
    public partial class AMFindClass
    {
        public virtual extern event IAMFindUIEvents_OnQueryReadyEventHandler OnQueryReady;
        public virtual extern event IAMFindUIEvents_OnCommandEventHandler OnCommand;
    }

    // The events BCFolderFindClass lists IAMFindUIEvents_Event for.
    public partial class BCFolderFindClass
    {
        public virtual extern event IAMFindUIEvents_OnQueryReadyEventHandler OnQueryReady;
        public virtual extern event IAMFindUIEvents_OnCommandEventHandler OnCommand;
    }

    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class IAMFindUIEvents_EventProvider
    {
        ~IAMFindUIEvents_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        IAMFindUIEvents_SinkHelper sinkHelper = (IAMFindUIEvents_SinkHelper)m_aEventSinkHelpers[i];
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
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
}
