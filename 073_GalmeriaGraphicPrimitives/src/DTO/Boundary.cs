using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Extensions;

namespace Galmeria.GraphicPrimitives.DTO
{
    /// <summary>
    /// Прямоугольная область
    /// </summary>
    /// <param name="MinX"> Нижняя граница по оси X </param>
    /// <param name="MinY"> Нижняя граница по оси Y </param>
    /// <param name="MaxX"> Верхняя граница по оси X </param>
    /// <param name="MaxY"> Верхняя граница по оси Y </param>
    public readonly record struct Boundary( Meter MinX, Meter MinY, Meter MaxX, Meter MaxY );
}
