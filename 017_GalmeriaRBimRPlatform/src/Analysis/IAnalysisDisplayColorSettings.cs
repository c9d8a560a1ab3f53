using System.Collections.Generic;

namespace Galmeria.RBim.RPlatform.Analysis
{
    /// <summary>
    /// Набор функций для управления параметрами цвета расчетной модели.
    /// </summary>
    public interface IAnalysisDisplayColorSettings
    {
        /// <summary>
        /// Задать максимальный цвет.
        /// </summary>
        /// <param name="r">Красный компонент цвета.</param>
        /// <param name="g">Зеленый компонент цвета.</param>
        /// <param name="b">Синий компонент цвета.</param>
        void SetMaxColor(byte r, byte g, byte b);

        /// <summary>
        /// Задать промежуточную карту цветов.
        /// </summary>
        /// <param name="map">Карта цветов.</param>
        void SetIntermediateColors(IEnumerable<ValueColor> map);

        /// <summary>
        /// Задать тип настроек цвета для расчетной модели.
        /// </summary>
        ColorSettingsType ColorSettingsType { set; }
    }

    /// <summary>
    /// Типы настроек цвета расчетной модели.
    /// </summary>
    public enum ColorSettingsType
    {
        /// <summary>
        /// Градиентный цвет.
        /// </summary>
        GradientColor = 0,

        /// <summary>
        /// Сплошной цвет с использованием диапазонов.
        /// </summary>
        SolidColorRanges = 1
    }
}
