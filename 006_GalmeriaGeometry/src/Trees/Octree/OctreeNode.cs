/*
 * Represents one cell of an octree. Split builds eight child boxes around the center and copies
 * each item into every child box it intersects, with a tolerance of 1e-05. It then clears its own
 * Items, so items are stored only in leaves.
 */
using Galmeria.Extensions;
using Galmeria.Geometry.Objects;

namespace Galmeria.Geometry.Trees.Octree;

public sealed class OctreeNode<T> where T : IOctreeItem
{
    private const int ChildrenCount = 8;

    public OctreeNode(IReadOnlyCollection<T> items, BoundingBox3D boundingBox, int depth)
    {
        ThrowIf.Argument.IsNull(items);
        ThrowIf.Argument.IsNull(boundingBox);
        BoundingBox = boundingBox;
        Depth = depth;
        Items = items;
    }

    public IReadOnlyCollection<T> Items { get; private set; }
    public BoundingBox3D BoundingBox { get; }
    public int Depth { get; }
    public OctreeNode<T>[] Children { get; } = new OctreeNode<T>[ChildrenCount];

    public void Split()
    {
        ThrowIf.Precondition.Failed(Items.Count > 0, "Cannot split an empty OctreeNode");

        var center = BoundingBox.Center;
        var bottomPoints = new BoundingBox3D[ChildrenCount];
        var items = new List<T>[ChildrenCount];

        for (var i = 0; i < ChildrenCount; i++)
        {
            bottomPoints[i] = CreateChildBox(BoundingBox, center, i);
            items[i] = new List<T>();
        }

        foreach (var item in Items)
        {
            for (var i = 0; i < ChildrenCount; i++)
            {
                // An item crossing octant borders is added to each octant it touches.
                if (item.IsIntersectBox(bottomPoints[i], 1e-05))
                {
                    items[i].Add(item);
                }
            }
        }

        for (var i = 0; i < ChildrenCount; i++)
        {
            Children[i] = new OctreeNode<T>(items[i], bottomPoints[i], Depth + 1);
        }

        Items = new List<T>();
    }

    /// <summary>
    /// Bit 2 of index (index &gt; 3) picks the upper Z half, bit 0 the upper X half and bit 1 the
    /// upper Y half. On each axis, the first position passed gets the larger coordinate and the
    /// second gets the smaller one, whatever the variable names say. For example, a parent box from
    /// (0,0,0) to (2,2,2) with index 5 gives X [1,2], Y [0,1] and Z [1,2].
    /// </summary>
    private static BoundingBox3D CreateChildBox(BoundingBox3D parent, Position3D center, int index)
    {
        var (minZ, maxZ) = index > 3 ? (parent.Max.Z, center.Z) : (center.Z, parent.Min.Z);
        var (minX, maxX) = index % 2 == 0 ? (center.X, parent.Min.X) : (parent.Max.X, center.X);
        var (minY, maxY) = index / 2 % 2 == 0 ? (center.Y, parent.Min.Y) : (parent.Max.Y, center.Y);

        return new BoundingBox3D(
            new Position3D(minX, minY, minZ), new Position3D(maxX, maxY, maxZ));
    }
}
