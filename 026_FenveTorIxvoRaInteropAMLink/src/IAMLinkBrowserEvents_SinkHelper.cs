/*
 * Receives browser events and passes each one to a delegate field on the same instance, if one is
 * set. With no delegate assigned, an event does nothing and leaves any by-reference argument as
 * the caller passed it.
 */
namespace FenveTor.IxvoRa.Interop.AMLink {
    /// <summary>
    /// Class IAMLinkBrowserEvents_SinkHelper
    /// </summary>
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed partial class IAMLinkBrowserEvents_SinkHelper
    {
        
        public void OnCanExecuteCommand(object a, amlinkBrowserCommands b, ref bool c)
        {
            if ((this.m_OnCanExecuteCommandDelegate != null))
            {
                // The delegate takes c as out, so a subscribed handler must assign it, and that
                // value replaces whatever the caller passed in.
                this.m_OnCanExecuteCommandDelegate(a, b, out c);
            }
        }
        
        public void OnExecuteCommand(object a, object b, amlinkBrowserCommands c, ref bool d)
        {
            if ((this.m_OnExecuteCommandDelegate != null))
            {
                this.m_OnExecuteCommandDelegate(a, b, c, out d);
            }
        }
        
        public void OnSelectionChange(object a, object b)
        {
            if ((this.m_OnSelectionChangeDelegate != null))
            {
                this.m_OnSelectionChangeDelegate(a, b);
            }
        }
        
        public void OnItemExpand(object a, ref object b)
        {
            if ((this.m_OnItemExpandDelegate != null))
            {
                this.m_OnItemExpandDelegate(a, out b);
            }
        }
        
        /// <summary>
        /// The cookie starts at zero and every handler delegate starts unset, so each event method
        /// is a no-op until a delegate is assigned.
        /// </summary>
        internal IAMLinkBrowserEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnCanExecuteCommandDelegate = null;
            this.m_OnExecuteCommandDelegate = null;
            this.m_OnSelectionChangeDelegate = null;
            this.m_OnItemExpandDelegate = null;
        }
    }
}
