using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FenveTor.IxvoRa.Interop.AMUI
{
    // Coclass interface of AMDataObjectClass, rebuilt from its interface list; the IID of DAMDataObject is not known, so it carries none.
    [CoClass(typeof(AMDataObjectClass))]
    public partial interface AMDataObject : DAMDataObject
    {
    }

    // Coclass interface of AMServiceProviderClass, rebuilt from its interface list; the IID of DAMServiceProvider is not known, so it carries none.
    [CoClass(typeof(AMServiceProviderClass))]
    public partial interface AMServiceProvider : DAMServiceProvider
    {
    }

    // Coclass interface of AMSecurityEditorClass: IID of its default interface IAMSecurityEditor.
    [ComImport, Guid("08076A3D-E2CF-11D3-8310-00E02944A7CD"), CoClass(typeof(AMSecurityEditorClass))]
    public partial interface AMSecurityEditor : IAMSecurityEditor
    {
    }

    // Coclass interface of AMImageCtrlClass: IID of its default interface IAMImageCtrl.
    [ComImport, Guid("9AD9429B-3CCD-4966-B0C2-12DCE8F4F4FA"), CoClass(typeof(AMImageCtrlClass))]
    public partial interface AMImageCtrl : IAMImageCtrl, _IAMImageCtrlEvents_Event
    {
    }

    // Coclass interface of AMErrObjectClass: IID of its default interface IAMErrObject.
    [ComImport, Guid("3601A081-06BB-11D2-9F31-008048EC4CE4"), CoClass(typeof(AMErrObjectClass))]
    public partial interface AMErrObject : IAMErrObject
    {
    }

    // Coclass interface of AMClipboardClass, rebuilt from its interface list; the IID of DAMClipboard is not known, so it carries none.
    [CoClass(typeof(AMClipboardClass))]
    public partial interface AMClipboard : DAMClipboard
    {
    }

    // Coclass interface of AMClientCollectionClass, rebuilt from its interface list; the IID of IAMClientCollection is not known, so it carries none.
    [CoClass(typeof(AMClientCollectionClass))]
    public partial interface AMClientCollection : IAMClientCollection
    {
    }

    // Rebuilt from _IAMImageCtrlEvents_EventProvider, with add_/remove_ methods: the form that provider
    // implements them in; its IID and DispIds are not known, so it carries none.
    [ComVisible(false)]
    [ComEventInterface(typeof(_IAMImageCtrlEvents), typeof(_IAMImageCtrlEvents_EventProvider))]
    public partial interface _IAMImageCtrlEvents_Event
    {
        void add_OnDblClick(_IAMImageCtrlEvents_OnDblClickEventHandler handler);
        void remove_OnDblClick(_IAMImageCtrlEvents_OnDblClickEventHandler handler);
    }


    // The members AMImageCtrlClass lists _IAMImageCtrlEvents_Event for.
    public partial class AMImageCtrlClass
    {
        public virtual extern void add_OnDblClick(_IAMImageCtrlEvents_OnDblClickEventHandler handler);
        public virtual extern void remove_OnDblClick(_IAMImageCtrlEvents_OnDblClickEventHandler handler);
    }

    // The finalizer its Dispose runs: stops every connection still open and releases the connection point.
    internal sealed partial class _IAMImageCtrlEvents_EventProvider
    {
        ~_IAMImageCtrlEvents_EventProvider()
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IAMImageCtrlEvents_SinkHelper sinkHelper = (_IAMImageCtrlEvents_SinkHelper)m_aEventSinkHelpers[i];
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
