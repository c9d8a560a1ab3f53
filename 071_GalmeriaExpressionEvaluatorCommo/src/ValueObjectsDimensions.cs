namespace Galmeria.ExpressionEvaluator.CommonFunctions;

/// <summary>
/// Предоставляет измерения значений ValueObjects.
/// </summary>
internal static class ValueObjectsDimensions
{
    /// <summary>
    /// Миллиметр.
    /// </summary>
    internal const string Millimeter = "mm";

    /// <summary>
    /// Квадратный миллиметр.
    /// </summary>
    internal const string SquareMillimeter = "mm2";

    /// <summary>
    /// Кубический миллиметр.
    /// </summary>
    internal const string CubicMillimeter = "mm3";

    /// <summary>
    /// Метр.
    /// </summary>
    internal const string Meter = "m";

    /// <summary>
    /// Квадратный метр.
    /// </summary>
    internal const string SquareMeter = "m2";

    /// <summary>
    /// Кубический метр.
    /// </summary>
    internal const string CubicMeter = "m3";

    /// <summary>
    /// Километр.
    /// </summary>
    internal const string Kilometer = "km";

    /// <summary>
    /// Радиан.
    /// </summary>
    internal const string Radian = "rad";

    /// <summary>
    /// Градус.
    /// </summary>
    internal const string Degree = "deg";

    /// <summary>
    /// Килограмм.
    /// </summary>
    internal const string Kilogram = "kg";

    /// <summary>
    /// Грамм.
    /// </summary>
    internal const string Gram = "g";

    /// <summary>
    /// Паскаль.
    /// </summary>
    internal const string Pascal = "pa";

    /// <summary>
    /// Секунда.
    /// </summary>
    internal const string Second = "s";

    /// <summary>
    /// Час.
    /// </summary>
    internal const string Hour = "h";

    /// <summary>
    /// Градус Цельсия.
    /// </summary>
    internal const string Celsius = "c";

    /// <summary>
    /// Кельвин.
    /// </summary>
    internal const string Kelvin = "k";

    /// <summary>
    /// Вольт.
    /// </summary>
    internal const string Volt = "v";

    /// <summary>
    /// Ампер.
    /// </summary>
    internal const string Ampere = "a";

    /// <summary>
    /// Ом.
    /// </summary>
    internal const string Ohm = "ohm";

    /// <summary>
    /// Ватт.
    /// </summary>
    internal const string Wat = "w";

    /// <summary>
    /// Люмен.
    /// </summary>
    internal const string Lumen = "l";

    /// <summary>
    /// Кандела.
    /// </summary>
    internal const string Candela = "c";

    /// <summary>
    /// Месяц.
    /// </summary>
    internal const string Month = "m";
}
