/*
 * Receives the control's COM event calls and forwards each to the delegate stored for it, doing
 * nothing when that delegate is null. The event provider creates one helper per added handler,
 * sets one delegate field on it and stores the Advise cookie in m_dwCookie.
 */
namespace FenveTor.IxvoRa.Interop.AMEdmUI
{
    using System.Runtime.InteropServices;
    using FenveTor.IxvoRa.Interop.AMEdm;
    

    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IBrowserVsBtnsCtrlEvents_SinkHelper : IBrowserVsBtnsCtrlEvents
    {
        public IBrowserVsBtnsCtrlEvents_ContextMenuBeforeShowEventHandler m_ContextMenuBeforeShowDelegate;
        public IBrowserVsBtnsCtrlEvents_ContextMenuAfterShowEventHandler m_ContextMenuAfterShowDelegate;
        public IBrowserVsBtnsCtrlEvents_AskUserToSaveFileEventHandler m_AskUserToSaveFileDelegate;
        public IBrowserVsBtnsCtrlEvents_CloseControlEventHandler m_CloseControlDelegate;
        public int m_dwCookie;
        public void ContextMenuBeforeShow(object pCtrl, int iAMClient_CMD, ref string pbstrBtnTitle, ref int pdwColor)
        {
            if ((this.m_ContextMenuBeforeShowDelegate != null))
            {
                // COM passes these by ref, but the delegate takes them as out, so a handler must
                // assign both; with no handler the caller's values come back unchanged.
                this.m_ContextMenuBeforeShowDelegate(pCtrl, iAMClient_CMD, out pbstrBtnTitle, out pdwColor);
            }
        }
        
        public void ContextMenuAfterShow(object pCtrl, int iAMClient_CMD, string bstrResult)
        {
            if ((this.m_ContextMenuAfterShowDelegate != null))
            {
                this.m_ContextMenuAfterShowDelegate(pCtrl, iAMClient_CMD, bstrResult);
            }
        }
        
        public void AskUserToSaveFile(object pCtrl, string bstrFileSpec, ref int iAnswer)
        {
            if ((this.m_AskUserToSaveFileDelegate != null))
            {
                // Same ref-to-out pairing: when a handler is set, COM receives whatever it assigns
                // to iAnswer.
                this.m_AskUserToSaveFileDelegate(pCtrl, bstrFileSpec, out iAnswer);
            }
        }
        
        public void CloseControl(object pCtrl, int dwRes)
        {
            if ((this.m_CloseControlDelegate != null))
            {
                this.m_CloseControlDelegate(pCtrl, dwRes);
            }
        }
        
        internal IBrowserVsBtnsCtrlEvents_SinkHelper()
        {
            // Zero means no registration yet; the provider overwrites it with the Advise cookie.
            this.m_dwCookie = 0;
            this.m_ContextMenuBeforeShowDelegate = null;
            this.m_ContextMenuAfterShowDelegate = null;
            this.m_AskUserToSaveFileDelegate = null;
            this.m_CloseControlDelegate = null;
        }
    }
}
