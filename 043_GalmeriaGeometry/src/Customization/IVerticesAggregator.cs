/*
 * Receives mesh vertices one by one after capacity has been reserved.
 */
namespace Galmeria.Geometry.Customization;

public interface IVerticesAggregator<TVertex> where TVertex : struct
{
    void EnsureVerticesCapacity(int count);

    void AddVertex(in TVertex vertex);
}
