/*
 * Three kinds of extension menu item are set up in the designer: a command, a separator and a sub
 * menu, each supplying its caption, icon and state through the Get overrides of
 * BCExtensionCommandItem. For a command, the host calls IBCWizardCommand.OnWizardLoad before its
 * wizard and OnWizardClose after it. These raise BeforeWizard, whose handlers may cancel, and
 * AfterWizard. A sub menu holds its items in one list that the designer fills and that
 * IBCCommandGroup hands out as a copy.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using FenveTor.IxvoRa.Meridian.Extensions;

namespace FenveTor.IxvoRa.Meridian.Design
{
    /// <summary>
    /// A menu command of an extension, set up in the designer. With WizardEnabled, the host's
    /// wizard is shown for the command and BeforeWizard/AfterWizard are raised around it.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class BCExtensionCommand : BCExtensionCommandItem, IBCWizardCommand
    {
        /// <summary>
        /// Sets the values that the DefaultValue attributes name, so the designer treats a new
        /// command as unchanged and writes none of them.
        /// </summary>
        public BCExtensionCommand()
        {
            Enabled = true;
            Caption = string.Empty;
        }

        [Category("BC Meridian General")]
        [Description("The text of the menu item.")]
        [DefaultValue("")]
        public string Caption { get; set; }

        [Category("BC Meridian General")]
        [Description("Indicates whether the menu item is checked.")]
        [DefaultValue(false)]
        public bool Checked { get; set; }

        [Category("BC Meridian General")]
        [Description("Indicates whether the menu item is enabled.")]
        [DefaultValue(true)]
        public bool Enabled { get; set; }

        [Category("BC Meridian General")]
        [Description("The icon of the menu item.")]
        [DefaultValue(null)]
        public Icon Icon { get; set; }

        [Category("BC Meridian General")]
        [Description("Indicates whether the command shows the wizard of the host.")]
        [DefaultValue(false)]
        public bool WizardEnabled { get; set; }

        [Category("BC Meridian General")]
        [Description("Occurs before the wizard of the command is shown.")]
        public event System.EventHandler<CancelCommandEventArgs> BeforeWizard;

        [Category("BC Meridian General")]
        [Description("Occurs after the wizard of the command has been closed.")]
        public event System.EventHandler<CommandEventArgs> AfterWizard;

        protected override Icon GetIcon()
        {
            return Icon;
        }

        /// <summary>
        /// A command whose Visible is false is reported disabled, whatever Enabled holds.
        /// </summary>
        protected override bool GetEnabled()
        {
            return Visible && Enabled;
        }

        protected override bool GetVisible()
        {
            return Visible;
        }

        protected override bool GetChecked()
        {
            return Checked;
        }

        protected override string GetCaption()
        {
            return Caption;
        }

        /// <summary>
        /// Returns false when a handler cancels the wizard.
        /// </summary>
        bool IBCWizardCommand.OnWizardLoad(IBCExtensionHost host)
        {
            // All handlers get the same args object, so the Cancel value left by the last handler
            // that sets it decides the result: true makes this return false.
            CancelCommandEventArgs args = new CancelCommandEventArgs(host.CurrentObject, host);
            OnBeforeWizard(args);
            return !args.Cancel;
        }

        void IBCWizardCommand.OnWizardClose(IBCExtensionHost host)
        {
            // Raised with fresh args that have no Cancel, so handlers can react but can't stop
            // anything.
            OnAfterWizard(new CommandEventArgs(host.CurrentObject, host));
        }

        protected virtual void OnBeforeWizard(CancelCommandEventArgs e)
        {
            // Copied to a local so that a handler removed after the null check can't leave a null
            // delegate to call.
            var handler = BeforeWizard;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnAfterWizard(CommandEventArgs e)
        {
            var handler = AfterWizard;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Shown in designer lists. An empty caption falls back to the type name, e.g.
        /// "BCExtensionCommand".
        /// </summary>
        public override string ToString()
        {
            return string.IsNullOrEmpty(Caption) ? GetType().Name : Caption;
        }
    }

    /// <summary>
    /// A separator line between menu commands.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class BCExtensionCommandSeparator : BCExtensionCommandItem
    {
        protected override bool GetIsSeparator()
        {
            return true;
        }

        public override string ToString()
        {
            // The collection editor lists a separator as "-".
            return "-";
        }
    }

    /// <summary>
    /// A sub menu holding commands.
    /// </summary>
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class BCExtensionCommandGroup : BCExtensionCommandItem, IBCCommandGroup
    {
        /// <summary>
        /// Readonly and exposed without a setter, so designer-made code adds items to this same
        /// list.
        /// </summary>
        private readonly List<BCExtensionCommandItem> _commands = new List<BCExtensionCommandItem>();

        public BCExtensionCommandGroup()
        {
            Caption = string.Empty;
        }

        [Category("BC Meridian General")]
        [Description("The text of the sub menu.")]
        [DefaultValue("")]
        public string Caption { get; set; }

        /// <summary>
        /// Content serialization makes the designer write out the items added to the list rather
        /// than assign a new list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(BCExtensionCommandItemCollectionEditor), typeof(UITypeEditor))]
        [Category("BC Meridian General")]
        [Description("Collection of menu items of the sub menu.")]
        public List<BCExtensionCommandItem> Commands
        {
            get { return _commands; }
        }

        IList<IBCCommand> IBCCommandGroup.Commands
        {
            // Builds a new list on each read, so adding to it doesn't change the group. Cast
            // throws InvalidCastException on any item that doesn't implement IBCCommand.
            get { return _commands.Cast<IBCCommand>().ToList(); }
        }

        protected override string GetCaption()
        {
            return Caption;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Caption) ? GetType().Name : Caption;
        }
    }
}
