using Galmeria.Reflection;

namespace Galmeria.Settings
{
    /// <summary>
    /// One setting of an enum-valued settings group: its name (the key kept in the settings file), the text shown, its
    /// value and the editor the property grid uses for it. Only Name and Value are written to the file.
    /// </summary>
    public class EnumSettingsRecord<T>
    {
        private EnumSettingsRecord()
        {
        }

        public EnumSettingsRecord(string name, string text, T value, object editor)
        {
            Name = name;
            Text = text;
            Value = value;
            Editor = editor;
        }

        [ColumnInfo(Name = "Name")]
        public string Name { get; set; }

        public string Text { get; private set; }

        [ColumnInfo(Name = "Value")]
        public T Value { get; set; }

        public object Editor { get; private set; }
    }
}
