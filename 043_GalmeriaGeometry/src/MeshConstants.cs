/*
 * Index counts for triangle meshes: three per triangle, six per two-triangle rectangle.
 */
namespace Galmeria.Geometry;

public static class MeshConstants
{
    public const int IndicesPerFace = 3;

    private const int FacesPerRectangle = 2;

    public const int IndicesPerRectangle = IndicesPerFace * FacesPerRectangle;
}
