/*
 * Adapts a designer component to the IBCCommand interface. Each explicit interface member forwards
 * to a protected virtual Get or On method, so a subclass changes the icon, caption, checked,
 * enabled or separator state by overriding. The host's OnExecute and OnLoad calls reach the
 * Execute and Load events. Both events receive a CommandEventArgs built from the host's
 * CurrentObject plus the host itself. Unless overridden, the Visible property drives both the
 * visible and the enabled state.
 */
using System.ComponentModel;
using System.Drawing;
using FenveTor.IxvoRa.Meridian.Extensions;

namespace FenveTor.IxvoRa.Meridian.Design
{
	public abstract class BCExtensionCommandItem : Component, IBCCommand
	{
		protected BCExtensionCommandItem()
		{
			// Starts visible, so a newly placed item shows and, through the default GetEnabled, is
			// also enabled.
			Visible = true;
		}

		#region IAMCommand Members

		Icon IBCCommand.Icon
		{
			get { return GetIcon(); }
		}

		bool IBCCommand.Visible
		{
			get { return GetVisible(); }
		}

		bool IBCCommand.Enabled
		{
			get { return GetEnabled(); }
		}

		bool IBCCommand.Checked
		{
			get { return GetChecked(); }
		}

		string IBCCommand.Caption
		{
			get { return GetCaption(); }
		}

		bool IBCCommand.IsSeparator
		{
			get { return GetIsSeparator(); }
		}

		#endregion

		#region Properties

		[Category("BC Meridian General")]
		[Description("Indicates whether the menu item is visible.")]
		[DefaultValue("true")]
		public bool Visible { get; set; }

		[Category("Data")]
		[Description("User-defined data associated with the object.")]
		[DefaultValue(null)]
		[TypeConverter(typeof(StringConverter))]
		public object Tag { get; set; }

		#endregion Properties

		#region Method wrappers for _IAMExtensionCommand Members

		void IBCCommand.OnExecute(IBCExtensionHost host)
		{
			// CurrentObject is read when the command runs, so handlers see the host's object as of
			// this call rather than one captured at load.
			OnExecute(new CommandEventArgs(host.CurrentObject, host));
		}

		void IBCCommand.OnLoad(IBCExtensionHost host)
		{
			OnLoad(new CommandEventArgs(host.CurrentObject, host));
		}

		#endregion Method wrappers for IAMCommand Members

		#region Method proxies for _IAMExtensionCommand Members - You can override it

		protected virtual Icon GetIcon()
		{
			return null;
		}

		protected virtual bool GetVisible()
		{
			return Visible;
		}

		/// <summary>
		/// Enabled follows the Visible property by default, as GetVisible does.
		/// </summary>
		protected virtual bool GetEnabled()
		{
			return Visible;
		}

		protected virtual bool GetChecked()
		{
			return false;
		}

		protected virtual string GetCaption()
		{
			return string.Empty;
		}

		protected virtual bool GetIsSeparator()
		{
			return false;
		}

		#endregion Method proxies for _IAMExtensionCommand Members

		#region SDK events - You can subscribe or override

		[Category("BC Meridian General")]
		[Description("Occurs when the command is invoked.")]
		public event System.EventHandler<CommandEventArgs> Execute;

		protected virtual void OnExecute(CommandEventArgs e)
		{
			// Copying the delegate to a local means a handler removed on another thread between
			// the null check and the call cannot cause a NullReferenceException.
			var handler = Execute;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		[Category("BC Meridian General")]
		[Description("Occurs when the command is loaded.")]
		public event System.EventHandler<CommandEventArgs> Load;

		protected virtual void OnLoad(CommandEventArgs e)
		{
			// Same local-copy pattern as OnExecute.
			var handler = Load;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion SDK events
	}
}
