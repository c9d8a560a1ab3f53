/*
 * Receives triangle faces either as one full index list or one triangle at a time.
 */
namespace Galmeria.Geometry.Customization;

public interface IFacesAggregatorAtOnce
{
    void SetFaces(IReadOnlyList<int> indices);
}

public interface IFacesAggregatorByOne
{
    void EnsureFacesCapacity(int indicesCount);

    void AddFace(int i1, int i2, int i3);
}
