using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.CAE.GUI;

namespace Galmeria.Settings
{
    /// <summary>The "Система" tab: the system settings in the property grid.</summary>
    public class SystemSettingsControl : CaeObjectsSettingsControl
    {
        public void SetManager(ElSystemSettings manager)
        {
            SetObjects(new object[] { manager.SystemSettings });
        }
    }

    /// <summary>The "Цвета" tab: the colour settings.</summary>
    internal class ColorSettingsControl : CaeObjectsSettingsControl
    {
        public void SetColorData(List<ColorSettingsRecord> records)
        {
            SetObjects(records);
        }
    }

    /// <summary>The "Слои" tab: the system layers.</summary>
    public class LayersSettingsControl : CaeObjectsSettingsControl
    {
        public void SetData(List<AcadSystemLayer> layers)
        {
            SetObjects(layers);
        }
    }

    /// <summary>The "Текст" tab: the text style settings, with the styles of the drawing and of the database.</summary>
    public class TextStylesSettingsControl : CaeObjectsSettingsControl
    {
        public ITextStylesMgr TextStyleManager { get; set; }

        public string[] CurDocTextStyles { get; private set; }

        public string[] DbTextStyles { get; private set; }

        public void SetData(List<TextStyleSettingsRecordWraper> records)
        {
            SetObjects(records);
        }

        public void SetCurDocTextStyles(string[] styles)
        {
            CurDocTextStyles = styles;
        }

        public void SetDbTextStyles(string[] styles)
        {
            DbTextStyles = styles;
        }
    }
}
