#region

using Galmeria.Common.ValueObjects.Geometry.Projection.Data;
using System.Numerics;

#endregion

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
/// Broad-phase query: the triangles returned may block the segment, and the caller still runs the
/// exact test.
/// </summary>
public interface IIntersectionDetector
{
    /// <summary>
    ///     Возвращает все треугольники bvh, которые могут быть пересечены отрезком.
    /// </summary>
    /// <param name="segment">Отрезок для анализа</param>
    /// <returns>Список треугольников, которые могут быть пересечены отрезком.</returns>
    IReadOnlyList<Triangle3D> GetPotentialIntersections(LineSegment3D segment, Vector3 viewDirection);

    /// <summary>
    /// Проходит по всем возможным пересечениям между сегментом и BVH-деревом.
    /// Для каждого потенциального пересечения отдельного листа вызывает handler.
    /// Если handler возвращает true — обход прерывается.
    /// </summary>
    /// <param name="segment">Отрезок для анализа</param>
    /// <param name="viewDirection">Направление видимости</param>
    /// <param name="handler">Полиморфный обработчик (например, CyrusBeckIntersectionTest)</param>
    /// <param name="context">Контекст для обработчика</param>
    /// <returns>
    /// true, если обход был прерван handler-ом; false, если обход завершён без прерываний.
    /// </returns>
    bool TraversePotentialIntersections<TContext>(
        LineSegment3D segment,
        Vector3 viewDirection,
        Func<List<Triangle3D>, TContext, bool> handler,
        TContext context
    );
    
    /// <summary>
    /// Расширенная версия TraversePotentialIntersections с SoA-данными
    /// </summary>
    bool TraversePotentialIntersectionsSoA<TContext>(
        LineSegment3D segment,
        Vector3 viewDirection,
        Func<BvhAccelerator.SoATriangles, TContext, bool> handler,
        TContext context
    );
}
