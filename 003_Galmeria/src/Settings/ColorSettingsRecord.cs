/*
 * Holds one named color setting. Name is the key returned by SettingName, Text is the display
 * label, and Color is the value edited through ColorSettingsItemProperty. Only Name and Color
 * carry ColumnInfo.
 */
using Galmeria.Reflection;
using Galmeria.Utils;
using Galmeria.Wpf.PropertyGrid.Editors;

namespace Galmeria.Settings
{
  /// <summary>
  /// Данные об одном цвете
  /// </summary>
	class ColorSettingsRecord : ISettingItem
	{
		/// <summary>
		/// The parameterless form gives "-" as name and text, and the default color.
		/// </summary>
		public ColorSettingsRecord() : this("-", "-", default(CwColor)) { }
		public ColorSettingsRecord(string name, string text, CwColor color)
		{
			// Every new instance is registered with DiagnosticsService before its fields are set.
			DiagnosticsService.AddRef(this);
			_name = name;
			_text = text;
			_color = color;
		}

		private string _name;
		[ColumnInfo]
		public string Name { get { return _name; } set { _name = value; } }

		private string _text;
		public string Text { get { return _text; } set { _text = value; } }

		private CwColor _color;
		[ColumnInfo]
		public CwColor Color { get { return _color; } set { _color = value; } }

    /// <summary>
    /// Уникальное имя настройки
    /// </summary>
    public string SettingName
    {
      get { return Name; }
    }
  
	}
}
