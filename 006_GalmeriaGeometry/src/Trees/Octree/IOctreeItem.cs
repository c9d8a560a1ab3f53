/*
 * Anything stored in an octree must answer whether it overlaps an axis-aligned box, within a
 * tolerance.
 */
using Galmeria.Geometry.Objects;

namespace Galmeria.Geometry.Trees.Octree
{
    public interface IOctreeItem
    {
        bool IsIntersectBox(BoundingBox3D boundingBox, double epsilon = 1e-5);
    }
}
