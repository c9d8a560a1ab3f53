using System.Numerics;
using System.Threading;

namespace Galmeria.Common.ValueObjects.Geometry.Projection;


/// <summary>
/// Defines a method for converting a sequence of three-dimensional points into a sequence of segments
/// after applying a hidden line removal algorithm.
/// </summary>
public interface IHiddenLineRemover
{
    /// <summary>
    /// The view direction defines the projection. Cancellation is checked inside the
    /// implementation.
    /// </summary>
    ProjectionResult Project(
        Scene scene, 
        Vector3 viewDirection, 
        CancellationToken cancellationToken = default);
}
