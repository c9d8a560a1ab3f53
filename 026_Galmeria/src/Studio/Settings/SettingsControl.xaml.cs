/*
 * Shows settings pages grouped by their Text in a category tree, with the pages of the chosen
 * category listed beside it. Assigning Settings builds the tree, selecting a tree node swaps the
 * list's source, and ApplySettings later asks each page to apply itself.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Galmeria.Studio.Tree;
using Galmeria.Studio.WPF.TreeControl;

namespace Galmeria.Studio.Settings
{
	/// <summary>
	/// Логика взаимодействия для SettingsControl.xaml
	/// </summary>
	public partial class SettingsControl : UserControl
	{
		public SettingsControl()
		{
			InitializeComponent();
		}

		List<ISettingsControl> settings;
		public List<ISettingsControl> Settings
		{
			get
			{
				return settings;
			}
			set
			{
				settings = value;
				if (settings == null)
					return;
				SettingsItem itemForSelect = null;
				Dictionary<string, SettingsItem> uniqueItems = new Dictionary<string, SettingsItem>();
				foreach (var category in settings)
				{
					SettingsItem item;
					// Pages with the same Text share one node: for pages A, B and C with Texts
					// "X", "Y" and "X", two roots appear and node X lists A and C.
					if (!uniqueItems.TryGetValue(category.Text, out item))
					{
						item = new SettingsItem(category);
						uniqueItems.Add(category.Text, item);
						categoriesTree.AddRoot(item);
						if (itemForSelect == null)
							itemForSelect = item;
					}
					else
						item.SettingsControl.Add(category);
				}
				// Only the first root created is selected, so an empty Settings list selects
				// nothing.
				if (itemForSelect != null)
					categoriesTree.SelectItem(itemForSelect);
			}
		}

		private void OnCategoriesTreeSelectionChanged(object sender, System.EventArgs e)
		{
			// With nothing selected the list is emptied; otherwise only the pages of the first
			// selected node are shown.
			if (categoriesTree.SelectedItems.Length <= 0)
			{
				settingsList.ItemsSource = null;
				return;
			}
			SettingsItem item = (SettingsItem)categoriesTree.SelectedItems[0];
			settingsList.ItemsSource = item.SettingsControl;
		}

		public void ApplySettings()
		{
			foreach (var setting in settings)
			{
				setting.ApplySettings();
			}
		}
	}

	public class SettingsItem : Item
	{
		/// <summary>
		/// The node's name and text both come from the page's Text, which is also the grouping key,
		/// and the node starts with that page as its only member.
		/// </summary>
		public SettingsItem(ISettingsControl setting)
		{
			Name = setting.Text;
			Text = setting.Text;
			Category = setting.Category;
			SettingsControl = new List<ISettingsControl>() { setting };
		}

		public List<ISettingsControl> SettingsControl { get; set; }
		
	}
}
