using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.DefaultFamilyParameters;

/// <summary>
/// Значения параметров, которые получает новая выноска (размеры на листе).
/// </summary>
public static class DefaultLeaderParameters
{
    /// <summary>
    /// Длина элемента полки выноски.
    /// </summary>
    public static readonly Length Length = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(10));

    /// <summary>
    /// Высота текста выноски.
    /// </summary>
    public static readonly Length TextHeight = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(2.5));

    /// <summary>
    /// Отступ вокруг текста выноски.
    /// </summary>
    public static readonly Distance IndentAroundText = Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(1));
}
