/*
 * Receives the calls defined by _IAMCompareEvents and forwards each one to its own public delegate
 * field, so managed handlers can be attached one event at a time. Each method checks only its own
 * field. When that field is null, the method returns without doing anything and leaves any ref
 * argument at the value the caller passed in. The constructor sets all fields to null or zero, and
 * code outside the class fills or clears them.
 */
namespace FenveTor.IxvoRa.Interop.AMViewX2Ex
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ClassInterfaceType.None stops an automatic class interface from being generated, so COM
    /// clients reach this object only through the interfaces it implements. FHidden marks the type
    /// as hidden in the type library.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IAMCompareEvents_SinkHelper : _IAMCompareEvents
    {
        
        /// <summary>
        /// Each delegate field backs exactly one interface method, and null means that event is
        /// ignored. If a combined delegate is stored here, invoking it runs every target in order.
        /// </summary>
        public _IAMCompareEvents_HelpGenerateEventHandler m_HelpGenerateDelegate;
        
        public _IAMCompareEvents_LeftBrowseButtonClickedEventHandler m_LeftBrowseButtonClickedDelegate;
        
        public _IAMCompareEvents_RightBrowseButtonClickedEventHandler m_RightBrowseButtonClickedDelegate;
        
        public _IAMCompareEvents_CompareCompletedEventHandler m_CompareCompletedDelegate;
        
        public _IAMCompareEvents_SubFileOperationEventHandler m_SubFileOperationDelegate;
        
        public _IAMCompareEvents_BeforeContextMenuEventHandler m_BeforeContextMenuDelegate;
        
        public _IAMCompareEvents_AfterContextMenuEventHandler m_AfterContextMenuDelegate;
        
        public _IAMCompareEvents_ChangingActivePaneEventHandler m_ChangingActivePaneDelegate;
        
        public _IAMCompareEvents_ChangeActivePaneEventHandler m_ChangeActivePaneDelegate;
        
        public _IAMCompareEvents_ChangeCmdInfoEventHandler m_ChangeCmdInfoDelegate;
        
        public _IAMCompareEvents_ViewCompletedEventHandler m_ViewCompletedDelegate;
        
        public _IAMCompareEvents_DataPathChangedEventHandler m_DataPathChangedDelegate;
        
        public _IAMCompareEvents_OnDropFileEventHandler m_OnDropFileDelegate;
        
        /// <summary>
        /// The constructor sets this to zero, and no method in this class reads or changes it
        /// afterwards.
        /// </summary>
        public int m_dwCookie;
        
        public void HelpGenerate(string helpText, ref int result)
        {
            if ((this.m_HelpGenerateDelegate != null))
            {
                // Because result is passed by ref, whatever the handler writes is what the caller
                // sees after the call. With a combined delegate each target sees the value left by
                // the previous one, so handlers that set 1 and then 2 return 2.
                this.m_HelpGenerateDelegate(helpText, ref result);
                return;
            }
        }
        
        public void LeftBrowseButtonClicked(ref int result)
        {
            if ((this.m_LeftBrowseButtonClickedDelegate != null))
            {
                // With no handler attached, result keeps whatever value the caller supplied.
                this.m_LeftBrowseButtonClickedDelegate(ref result);
                return;
            }
        }
        
        public void RightBrowseButtonClicked(ref int result)
        {
            if ((this.m_RightBrowseButtonClickedDelegate != null))
            {
                this.m_RightBrowseButtonClickedDelegate(ref result);
                return;
            }
        }
        
        public void CompareCompleted(int result)
        {
            if ((this.m_CompareCompletedDelegate != null))
            {
                // result is passed by value here, so nothing flows back to the caller.
                this.m_CompareCompletedDelegate(result);
                return;
            }
        }
        
        public void SubFileOperation(string fileName, int operation, int status)
        {
            if ((this.m_SubFileOperationDelegate != null))
            {
                this.m_SubFileOperationDelegate(fileName, operation, status);
                return;
            }
        }
        
        public void BeforeContextMenu(ref bool cancel)
        {
            if ((this.m_BeforeContextMenuDelegate != null))
            {
                // The caller reads cancel after this returns, so the handler's assignment decides
                // the outcome. With no handler, the value is left untouched.
                this.m_BeforeContextMenuDelegate(ref cancel);
                return;
            }
        }
        
        public void AfterContextMenu()
        {
            if ((this.m_AfterContextMenuDelegate != null))
            {
                // This is a bare notification with no arguments and no data returned.
                this.m_AfterContextMenuDelegate();
                return;
            }
        }
        
        public void ChangingActivePane(int pane)
        {
            if ((this.m_ChangingActivePaneDelegate != null))
            {
                // The pane number is passed through unchecked, and the same holds for
                // ChangeActivePane below.
                this.m_ChangingActivePaneDelegate(pane);
                return;
            }
        }
        
        public void ChangeActivePane(int pane)
        {
            if ((this.m_ChangeActivePaneDelegate != null))
            {
                this.m_ChangeActivePaneDelegate(pane);
                return;
            }
        }
        
        public void ChangeCmdInfo(ICommandInfo commandInfo)
        {
            if ((this.m_ChangeCmdInfoDelegate != null))
            {
                // The same reference is handed on as received, and null is not checked here.
                this.m_ChangeCmdInfoDelegate(commandInfo);
                return;
            }
        }
        
        public void ViewCompleted(int pane, string fileName, int result)
        {
            if ((this.m_ViewCompletedDelegate != null))
            {
                this.m_ViewCompletedDelegate(pane, fileName, result);
                return;
            }
        }
        
        public void DataPathChanged(int pane, string oldPath, string newPath)
        {
            if ((this.m_DataPathChangedDelegate != null))
            {
                this.m_DataPathChangedDelegate(pane, oldPath, newPath);
                return;
            }
        }

        public void OnDropFile(string fileName, int pane, ref int result)
        {
            if ((this.m_OnDropFileDelegate != null))
            {
                // Same ref pattern as HelpGenerate: only the handler can change result.
                this.m_OnDropFileDelegate(fileName, pane, ref result);
                return;
            }
        }

        /// <summary>
        /// Only code in this assembly can create the helper. Every field starts null or zero, which
        /// matches the runtime defaults.
        /// </summary>
        internal _IAMCompareEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_HelpGenerateDelegate = null;
            this.m_LeftBrowseButtonClickedDelegate = null;
            this.m_RightBrowseButtonClickedDelegate = null;
            this.m_CompareCompletedDelegate = null;
            this.m_SubFileOperationDelegate = null;
            this.m_BeforeContextMenuDelegate = null;
            this.m_AfterContextMenuDelegate = null;
            this.m_ChangingActivePaneDelegate = null;
            this.m_ChangeActivePaneDelegate = null;
            this.m_ChangeCmdInfoDelegate = null;
            this.m_ViewCompletedDelegate = null;
            this.m_DataPathChangedDelegate = null;
            this.m_OnDropFileDelegate = null;
        }
    }
}
