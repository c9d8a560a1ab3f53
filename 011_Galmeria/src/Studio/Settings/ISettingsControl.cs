/*
 * Contract for a settings page: its label, category, WPF control and apply action.
 */
using System;
using System.Windows.Controls;


namespace Galmeria.Studio.Settings
{
	public interface ISettingsControl
	{
		String Text { get; }
		String Category { get; }
		UserControl Control { get; }
		void ApplySettings();
	}
}
