/*
 * Receives event callbacks through the _IAMCompareEvents interface and passes each one on to the
 * owning AxAMCompare. Each method wraps its arguments in an event-argument object and calls the
 * matching Raise method on the parent, passing the parent as the sender too. For callbacks with
 * ref parameters, the incoming value goes into the event object and is read back after raising, so
 * code run during raising can change what the caller gets. ClassInterfaceType.None keeps COM from
 * generating a class interface, so only the implemented interface is exposed.
 */
namespace AxFenveTor.IxvoRa.Interop.AMViewX2Ex {
    
    
    /// <summary>
    /// Provides the helper methods to raise the server side IAMCompareEvents events.
    ///</summary>
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxAMCompareEventMulticaster : FenveTor.IxvoRa.Interop.AMViewX2Ex._IAMCompareEvents {
        
        /// <summary>
        /// Target of every forwarded event and the sender passed with it.
        /// </summary>
        private AxAMCompare parent;
        
        /// <summary>
        /// The parent is stored unchecked, and every callback dereferences it, so it must be
        /// non-null before any event arrives.
        /// </summary>
        public AxAMCompareEventMulticaster(AxAMCompare parent) {
            this.parent = parent;
        }

        public virtual void HelpGenerate(string bsTopic, ref int pfHandled) {
            _IAMCompareEvents_HelpGenerateEvent e = new _IAMCompareEvents_HelpGenerateEvent(bsTopic, pfHandled);
            this.parent.RaiseOnHelpGenerate(this.parent, e);
            // Reads the value back after raising so a change made to e.pfHandled reaches the
            // caller through the ref parameter; if nothing changes it, the incoming value is
            // returned unchanged.
            pfHandled = e.pfHandled;
        }
        
        public virtual void LeftBrowseButtonClicked(ref int pfHandled) {
            _IAMCompareEvents_LeftBrowseButtonClickedEvent e = new _IAMCompareEvents_LeftBrowseButtonClickedEvent(pfHandled);
            this.parent.RaiseOnLeftBrowseButtonClicked(this.parent, e);
            pfHandled = e.pfHandled;
        }
        
        public virtual void RightBrowseButtonClicked(ref int pfHandled) {
            _IAMCompareEvents_RightBrowseButtonClickedEvent e = new _IAMCompareEvents_RightBrowseButtonClickedEvent(pfHandled);
            this.parent.RaiseOnRightBrowseButtonClicked(this.parent, e);
            pfHandled = e.pfHandled;
        }
        
        /// <summary>
        /// There is no ref parameter, so nothing flows back to the caller.
        /// </summary>
        public virtual void CompareCompleted(int lStatus) {
            _IAMCompareEvents_CompareCompletedEvent e = new _IAMCompareEvents_CompareCompletedEvent(lStatus);
            this.parent.RaiseOnCompareCompleted(this.parent, e);
        }
        
        public virtual void SubFileOperation(string bsFileName, int lFlag, int lSource) {
            _IAMCompareEvents_SubFileOperationEvent e = new _IAMCompareEvents_SubFileOperationEvent(bsFileName, lFlag, lSource);
            this.parent.RaiseOnSubFileOperation(this.parent, e);
        }
        
        /// <summary>
        /// Same copy-in and read-back pattern as HelpGenerate, applied to a bool instead of an int.
        /// </summary>
        public virtual void BeforeContextMenu(ref bool pvbAllowed) {
            _IAMCompareEvents_BeforeContextMenuEvent e = new _IAMCompareEvents_BeforeContextMenuEvent(pvbAllowed);
            this.parent.RaiseOnBeforeContextMenu(this.parent, e);
            pvbAllowed = e.pvbAllowed;
        }
        
        public virtual void AfterContextMenu() {
            // This event carries no data, so a plain EventArgs is used.
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnAfterContextMenu(this.parent, e);
        }
        
        public virtual void ChangingActivePane(int lActivePane) {
            _IAMCompareEvents_ChangingActivePaneEvent e = new _IAMCompareEvents_ChangingActivePaneEvent(lActivePane);
            this.parent.RaiseOnChangingActivePane(this.parent, e);
        }
        
        public virtual void ChangeActivePane(int lActivePane) {
            _IAMCompareEvents_ChangeActivePaneEvent e = new _IAMCompareEvents_ChangeActivePaneEvent(lActivePane);
            this.parent.RaiseOnChangeActivePane(this.parent, e);
        }
        
        /// <summary>
        /// The command info object is handed to the event unchanged, with no copy or check.
        /// </summary>
        public virtual void ChangeCmdInfo(FenveTor.IxvoRa.Interop.AMViewX2Ex.ICommandInfo pCommandInfo) {
            _IAMCompareEvents_ChangeCmdInfoEvent e = new _IAMCompareEvents_ChangeCmdInfoEvent(pCommandInfo);
            this.parent.RaiseOnChangeCmdInfo(this.parent, e);
        }
        
        public virtual void ViewCompleted(int lPaneID, string bsFileName, int lStatus) {
            _IAMCompareEvents_ViewCompletedEvent e = new _IAMCompareEvents_ViewCompletedEvent(lPaneID, bsFileName, lStatus);
            this.parent.RaiseOnViewCompleted(this.parent, e);
        }
        
        public virtual void DataPathChanged(int lPaneID, string bsFileNameNew, string bsFileNameOld) {
            _IAMCompareEvents_DataPathChangedEvent e = new _IAMCompareEvents_DataPathChangedEvent(lPaneID, bsFileNameNew, bsFileNameOld);
            this.parent.RaiseOnDataPathChanged(this.parent, e);
        }
        
        public virtual void OnDropFile(string bsFileName, int lPaneID, ref int plCancel) {
            _IAMCompareEvents_OnDropFileEvent e = new _IAMCompareEvents_OnDropFileEvent(bsFileName, lPaneID, plCancel);
            this.parent.RaiseOnOnDropFile(this.parent, e);
            // Reads plCancel back so a value set while raising is returned to the caller.
            plCancel = e.plCancel;
        }
    }
}
