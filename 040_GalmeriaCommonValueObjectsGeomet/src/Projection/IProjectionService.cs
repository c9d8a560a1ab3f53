using System.Numerics;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Geometry.Projection;

/// <summary>
/// The result holds only the visible silhouette pieces, in no fixed order, plus the view direction
/// used.
/// </summary>
[PublicAPI]
public interface IProjectionService
{
    /// <summary>
    /// Projects 3D scene onto plane orthogonal to view direction
    /// </summary>
    /// <param name="scene">Input scene</param>
    /// <param name="viewDirection">Direction taken for projection</param>
    /// <param name="cancellationToken">Task cancellation token</param>
    /// <returns><see cref="ProjectionResult"/></returns>
    [PublicAPI]
    ProjectionResult Project(Scene scene, Vector3 viewDirection, CancellationToken cancellationToken = default);
}
