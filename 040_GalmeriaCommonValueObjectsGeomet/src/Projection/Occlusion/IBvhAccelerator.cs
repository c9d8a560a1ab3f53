#region

using Galmeria.Common.ValueObjects.Geometry.Projection.Data;

#endregion

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
///     Ускоритель для корректного определения треугольников для проверки на перекрытие.
///     Используется BVH.
/// </summary>
public interface IBvhAccelerator : IIntersectionDetector
{
    /// <summary>
    /// Builds or replaces the hierarchy over the given triangles, which should happen before any
    /// query.
    /// </summary>
    void Build(IReadOnlyList<Triangle3D> triangles);
}
