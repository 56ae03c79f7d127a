/*
 * Customizes the Windows Forms designer's collection editor for command lists. The Add drop-down
 * offers exactly three item types, and each item is listed by its ToString text. When the editor
 * form is created, its title and Add-menu entries are swapped for localized resource strings.
 */
using System;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;
using FenveTor.IxvoRa.Meridian.Properties;

namespace FenveTor.IxvoRa.Meridian.Design
{
	public class BCExtensionCommandItemCollectionEditor : CollectionEditor
	{
		private readonly Type[] _itemTypes;

		public BCExtensionCommandItemCollectionEditor(Type type)
			: base(type) {
			_itemTypes = new[] { typeof(BCExtensionCommand), typeof(BCExtensionCommandSeparator), typeof(BCExtensionCommandGroup) };
		}

		protected override Type[] CreateNewItemTypes() {
			return _itemTypes;
		}
		protected override string GetDisplayText(object value) {
			return value.ToString();
		}
		protected override CollectionForm CreateCollectionForm()
		{
			var retval = base.CreateCollectionForm();

			retval.Text = retval.Text.Replace(CollectionItemType.Name, Resources.CommandItemCollectionEditor_Form_Text);

			//workaround to localize menu items;
			var mi = retval.GetType().GetField("addDownMenu", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
			// addDownMenu is a private field read through reflection. If it is missing or has
			// another type, the menu labels stay unchanged and the form is still returned.
			if (mi != null && mi.FieldType == typeof(ContextMenuStrip))
			{
				foreach (ToolStripMenuItem item in ((ContextMenuStrip)mi.GetValue(retval)).Items) {
					// Entries are matched by the item type's short name, which is the label the
					// base editor gives them. An entry whose text matches none of the three keeps
					// its label.
					if (typeof(BCExtensionCommand).Name == item.Text) {
						item.Text = Resources.CommandItemCollectionEditor_CommandMenuItem_Name;
					} else if (typeof(BCExtensionCommandSeparator).Name == item.Text) {
						item.Text = Resources.CommandItemCollectionEditor_SeparatorMenuItem_Name;
					}
					if (typeof(BCExtensionCommandGroup).Name == item.Text) {
						item.Text = Resources.CommandItemCollectionEditor_CommandGroupMenuItem_Name;
					}
				}
			}
			return retval;
		}

	}
}
