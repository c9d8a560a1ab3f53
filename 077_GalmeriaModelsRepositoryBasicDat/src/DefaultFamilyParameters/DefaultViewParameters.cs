using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DefaultFamilyParameters;

/// <summary>
/// Значения параметров вида, которые получает новое семейство параметров вида (размеры на листе).
/// </summary>
public static class DefaultViewParameters
{
    /// <summary>
    /// Радиус круга отметки уровня.
    /// </summary>
    public static readonly Length CircleLevelRadius = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(4));

    /// <summary>
    /// Высота подписи отметки уровня.
    /// </summary>
    public static readonly Length LabelLevelHeight = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(3));

    /// <summary>
    /// Длина стрелки выноски.
    /// </summary>
    public static readonly Length LeaderArrowLength = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(2.5));

    /// <summary>
    /// Масштаб документа (1:100).
    /// </summary>
    public static readonly PositiveScalar DocumentScale = ValueObjectsAccess.PositiveScalar.CreateOrThrow(100);

    /// <summary>
    /// Масштаб вида DWG.
    /// </summary>
    public const double DwgScale = 1.0;
}
