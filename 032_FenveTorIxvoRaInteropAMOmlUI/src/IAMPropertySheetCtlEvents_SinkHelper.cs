/*
 * Turns calls on the IAMPropertySheetCtlEvents interface into calls on delegates that code in the
 * same assembly stores in the public fields. Each interface method checks its own matching field,
 * calls it if set, and otherwise returns without doing anything. Methods that take a ref int pass
 * that same variable on to the delegate, so a handler's change reaches the caller. The internal
 * constructor starts every delegate at null and the integer field at zero, so no handler runs
 * until a field is assigned.
 */
namespace FenveTor.IxvoRa.Interop.AMOmlUI
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;


    /// <summary>
    /// FHidden marks the type as hidden in type-library terms, and ClassInterfaceType.None means
    /// COM sees only the implemented interface and no generated class interface.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IAMPropertySheetCtlEvents_SinkHelper : IAMPropertySheetCtlEvents
    {
        
        /// <summary>
        /// Each delegate field serves exactly one interface method, and there is one field per
        /// method. Assigning with += builds a multicast delegate, and every handler in it then runs
        /// in order.
        /// </summary>
        public IAMPropertySheetCtlEvents_OnOKEventHandler m_OnOKDelegate;
        public IAMPropertySheetCtlEvents_OnCancelEventHandler m_OnCancelDelegate;
        public IAMPropertySheetCtlEvents_OnApplyEventHandler m_OnApplyDelegate;
        public IAMPropertySheetCtlEvents_OnEditEventHandler m_OnEditDelegate;
        public IAMPropertySheetCtlEvents_OnPermissionsEventHandler m_OnPermissionsDelegate;
        public IAMPropertySheetCtlEvents_OnObjectNameChangedEventHandler m_OnObjectNameChangedDelegate;
        public IAMPropertySheetCtlEvents_BeforeOKEventHandler m_BeforeOKDelegate;
        public IAMPropertySheetCtlEvents_AfterOKEventHandler m_AfterOKDelegate;
        public IAMPropertySheetCtlEvents_BeforeCancelEventHandler m_BeforeCancelDelegate;
        public IAMPropertySheetCtlEvents_AfterCancelEventHandler m_AfterCancelDelegate;
        public IAMPropertySheetCtlEvents_BeforeApplyEventHandler m_BeforeApplyDelegate;
        public IAMPropertySheetCtlEvents_AfterApplyEventHandler m_AfterApplyDelegate;
        public IAMPropertySheetCtlEvents_BeforeEditEventHandler m_BeforeEditDelegate;
        public IAMPropertySheetCtlEvents_AfterEditEventHandler m_AfterEditDelegate;
        public IAMPropertySheetCtlEvents_ValidateEventHandler m_ValidateDelegate;
        public int m_dwCookie;

        public void OnOK()
        {
            // Invoking a null delegate would throw NullReferenceException, so this check makes an
            // event with no handler a silent no-op. The same guard appears in every method below.
            if (this.m_OnOKDelegate != null)
            {
                this.m_OnOKDelegate();
                return;
            }
            return;
        }

        public void OnCancel()
        {
            if (this.m_OnCancelDelegate != null)
            {
                this.m_OnCancelDelegate();
                return;
            }
            return;
        }

        public void OnApply()
        {
            if (this.m_OnApplyDelegate != null)
            {
                this.m_OnApplyDelegate();
                return;
            }
            return;
        }

        /// <summary>
        /// Passing a on by reference means that if a handler sets a to 1, the caller sees 1 after
        /// OnEdit returns. With several handlers combined, each one sees the value left by the one
        /// before it.
        /// </summary>
        public void OnEdit(ref int a)
        {
            if (this.m_OnEditDelegate != null)
            {
                this.m_OnEditDelegate(ref a);
                return;
            }
            return;
        }

        public void OnPermissions()
        {
            if (this.m_OnPermissionsDelegate != null)
            {
                this.m_OnPermissionsDelegate();
                return;
            }
            return;
        }

        /// <summary>
        /// The string goes to the handler unchanged, and a null string is passed through without
        /// any check.
        /// </summary>
        public void OnObjectNameChanged(string a)
        {
            if (this.m_OnObjectNameChangedDelegate != null)
            {
                this.m_OnObjectNameChangedDelegate(a);
                return;
            }
            return;
        }

        /// <summary>
        /// As in OnEdit, the handler can overwrite a, and that value goes back to the caller.
        /// AfterOK, by contrast, takes no argument and returns no value.
        /// </summary>
        public void BeforeOK(ref int a)
        {
            if (this.m_BeforeOKDelegate != null)
            {
                this.m_BeforeOKDelegate(ref a);
                return;
            }
            return;
        }

        public void AfterOK()
        {
            if (this.m_AfterOKDelegate != null)
            {
                this.m_AfterOKDelegate();
                return;
            }
            return;
        }

        public void BeforeCancel(ref int a)
        {
            if (this.m_BeforeCancelDelegate != null)
            {
                this.m_BeforeCancelDelegate(ref a);
                return;
            }
            return;
        }

        public void AfterCancel()
        {
            if (this.m_AfterCancelDelegate != null)
            {
                this.m_AfterCancelDelegate();
                return;
            }
            return;
        }

        public void BeforeApply(ref int a)
        {
            if (this.m_BeforeApplyDelegate != null)
            {
                this.m_BeforeApplyDelegate(ref a);
                return;
            }
            return;
        }

        public void AfterApply()
        {
            if (this.m_AfterApplyDelegate != null)
            {
                this.m_AfterApplyDelegate();
                return;
            }
            return;
        }

        public void BeforeEdit(ref int a)
        {
            if (this.m_BeforeEditDelegate != null)
            {
                this.m_BeforeEditDelegate(ref a);
                return;
            }
            return;
        }

        public void AfterEdit()
        {
            if (this.m_AfterEditDelegate != null)
            {
                this.m_AfterEditDelegate();
                return;
            }
            return;
        }

        /// <summary>
        /// The handler's write to a is the only result this method hands back to the caller. If no
        /// handler is set, a keeps the value the caller supplied.
        /// </summary>
        public void Validate(ref int a)
        {
            if (this.m_ValidateDelegate != null)
            {
                this.m_ValidateDelegate(ref a);
                return;
            }
            return;
        }

        /// <summary>
        /// Being internal, the constructor lets only code inside this assembly create the helper
        /// and fill in its delegates.
        /// </summary>
        internal IAMPropertySheetCtlEvents_SinkHelper()
        {
            // These explicit assignments repeat the CLR's default values of zero and null. They
            // make the starting state plain: no handlers are attached and the integer is zero.
            this.m_dwCookie = 0;
            this.m_OnOKDelegate = null;
            this.m_OnCancelDelegate = null;
            this.m_OnApplyDelegate = null;
            this.m_OnEditDelegate = null;
            this.m_OnPermissionsDelegate = null;
            this.m_OnObjectNameChangedDelegate = null;
            this.m_BeforeOKDelegate = null;
            this.m_AfterOKDelegate = null;
            this.m_BeforeCancelDelegate = null;
            this.m_AfterCancelDelegate = null;
            this.m_BeforeApplyDelegate = null;
            this.m_AfterApplyDelegate = null;
            this.m_BeforeEditDelegate = null;
            this.m_AfterEditDelegate = null;
            this.m_ValidateDelegate = null;
            return;
        }
    }
}
