using System;
using System.Diagnostics;
using FenveTor;
using FenveTor.IxvoRa.Meridian;
using FenveTor.IxvoRa.Meridian.Factory;
using _IAMExtensionCommand = FenveTor.IxvoRa.Meridian.Interop._IAMExtensionCommand;
using _IAMExtensionCommand2 = FenveTor.IxvoRa.Meridian.Interop._IAMExtensionCommand2;
using AMEXTCOM_FLAGS = FenveTor.IxvoRa.Interop.AMOmlUI.AMEXTCOM_FLAGS;
using IAMClientCollection = FenveTor.IxvoRa.Interop.AMUI.IAMClientCollection;
using AMClientCollectionClass = FenveTor.IxvoRa.Interop.AMUI.AMClientCollectionClass;

namespace FenveTor.IxvoRa.Meridian.Extensions
{
	/// <summary>
	/// Exposes the command interfaces used to create File Manager context menu and toolbar button.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[System.Runtime.InteropServices.Guid("19D1FE8B-DFAB-3C33-BC99-9D1D1576B95C")]
	public class BCCommandSink : _IAMExtensionCommand, _IAMExtensionCommand2
	{
		static readonly BooleanSwitch TraceSwitch = BCTraceSwitchFactory.CreateInstance<BCCommandSink>();
		readonly string _traceId;
		readonly IBCCommand _command;
		readonly IBCWizardCommand _wizardCommand;
		readonly string _name;
		readonly string _subMenuName;
		readonly IBCExtension _extension;

		/// <summary>
		/// Creates an instance of the <see cref="BCCommandSink"/> class.
		/// </summary>
		/// <param name="extension">The <see cref="IBCExtension"/> object.</param>
		/// <param name="command">The <see cref="IBCCommand"/> object.</param>
		/// <param name="name">The name of the command.</param>
		/// <param name="subMenuName">The name of the sub-menu if applicable.</param>
		public BCCommandSink(IBCExtension extension, IBCCommand command, string name, string subMenuName)
		{
			if (extension == null)
			{
				throw new ArgumentNullException("extension");
			}

			if (command == null)
			{
				throw new ArgumentNullException("command");
			}

			_command = command;
			_wizardCommand = command as IBCWizardCommand;
			_extension = extension;
			_name = name;
			_subMenuName = subMenuName;
			_traceId = "[" + _command.GetType().FullName + "] ";
		}

		#region IBCCommand Members

		/// <summary>
		/// Gets the name of the command.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
		}

		/// <summary>
		/// Gets the short caption of the command.
		/// </summary>
		public string Caption
		{
			get
			{
				return _command.Caption;
			}
		}

		/// <summary>
		/// Gets the 'state flags' of command.
		/// </summary>
		public int Flags
		{
			get
			{
				// Each true state of the command adds its own bit; a command with every state
				// false reports no flags at all.
				var flags = AMEXTCOM_FLAGS.AMFATC_NOFLAGS;
				if (_command.Enabled)
				{
					flags |= AMEXTCOM_FLAGS.AMFATC_ENABLED;
				}
				if (_command.Checked)
				{
					flags |= AMEXTCOM_FLAGS.AMFATC_CHECKED;
				}
				if (_command.Visible)
				{
					flags |= AMEXTCOM_FLAGS.AMFATC_VISIBLE;
				}
				if (_command.IsSeparator)
				{
					flags |= AMEXTCOM_FLAGS.AMFATC_SEPARATOR;
				}
				return (int) flags;
			}
		}

		/// <summary>
		/// Gets the command's icon.
		/// </summary>
		public object Icon
		{
			get
			{
				return Utils.GetIPictureDisp(_command.Icon);
			}
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		public void Execute()
		{
			// Each run gets the extension's current host, so the command must not keep it past the
			// call.
			_command.OnExecute(_extension.ExtensionHost);
		}

		#endregion

		#region _IAMExtensionCommand2 Members

		string _IAMExtensionCommand2.SubMenu
		{
			get
			{
				// The host treats null as no sub-menu, so an empty name is mapped to null.
				return string.IsNullOrEmpty(_subMenuName) ? null : _subMenuName;
			}
		}

		object _IAMExtensionCommand2.WizardPages
		{
			get
			{
				AMClientCollectionClass pages = null;
				// Null is returned whenever the command has no wizard, its wizard is disabled, or
				// the extension has no pages; in each case no wizard is shown.
				if (_wizardCommand != null && _wizardCommand.WizardEnabled)
				{
					var array = _extension.WizardPages;
					if (array != null && array.Count > 0)
					{
						pages = new AMClientCollectionClass();
						foreach (var wizardPage in array)
						{
							object pageSink = new BCPageSink(_extension, wizardPage);
							// Null name, duplicate count and index let the collection apply its
							// own defaults and append each page in order.
							object name = null;
							object duplicateCount = null;
							object index = null;
							((IAMClientCollection) pages).Add(ref pageSink, ref name, ref duplicateCount, ref index);
						}
					}
				}
				return pages;
			}
		}

		void _IAMExtensionCommand2.BeforeWizard(ref bool abort)
		{
			if (_wizardCommand != null && _wizardCommand.WizardEnabled)
			{
				// The wizard is cancelled when OnWizardLoad returns false; for non-wizard commands
				// abort is left exactly as the host passed it.
				abort = ! _wizardCommand.OnWizardLoad(_extension.ExtensionHost);
			}
		}

		void _IAMExtensionCommand2.AfterWizard()
		{
			// The close hook is called only under the same condition as the load hook, so the two
			// stay paired.
			if (_wizardCommand != null && _wizardCommand.WizardEnabled)
			{
				_wizardCommand.OnWizardClose(_extension.ExtensionHost);
			}
		}

		#endregion
	}
}
