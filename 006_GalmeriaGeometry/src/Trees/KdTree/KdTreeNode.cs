/*
 * Represents a k-d tree node that holds its elements, its region and its split axis. A node starts
 * as a leaf. Split turns it into an inner node with two children divided at the mean coordinate
 * along its axis. Each child flips the axis and adds one to the depth. The parent's Elements list
 * is kept after splitting.
 */
namespace Galmeria.Geometry.Trees.KdTree;

internal sealed class KdTreeNode<TPoint, TValue>
{
    private readonly IPointOperations<TPoint> _pointOperations;

    public KdTreeNode(IReadOnlyList<KdTreeElement<TPoint, TValue>> elements, SpaceRectangle<TPoint> spaceRectangle,
        IPointOperations<TPoint> pointOperations, bool splitByX, int depth)
    {
        ThrowIf.Argument.IsNull(elements);
        ThrowIf.Argument.IsNull(spaceRectangle);
        ThrowIf.Argument.IsNull(pointOperations);

        SpaceRectangle = spaceRectangle;
        Elements = elements;
        SplitByX = splitByX;
        Depth = depth;
        IsLeaf = true;
        _pointOperations = pointOperations;
    }

    public IReadOnlyList<KdTreeElement<TPoint, TValue>> Elements { get; }
    public KdTreeNode<TPoint, TValue>? Left { get; private set; }
    public KdTreeNode<TPoint, TValue>? Right { get; private set; }
    public SpaceRectangle<TPoint> SpaceRectangle { get; }
    public bool SplitByX { get; }
    public double SplitValue { get; private set; }
    public bool IsLeaf { get; private set; }
    public int Depth { get; }

    public void Split()
    {
        var sum = 0d;
        // Averages the coordinate on this node's axis. For example, X values 1, 2 and 6 give
        // SplitValue 3, so 1 and 2 go left and 6 goes right.
        for (var i = 0; i < Elements.Count; ++i)
        {
            var element = Elements[i];
            var coordinate = GetCoordinate(element);
            sum += coordinate;
        }

        var listLeft = new List<KdTreeElement<TPoint, TValue>>();
        var listRight = new List<KdTreeElement<TPoint, TValue>>();

        SplitValue = sum / Elements.Count;

        for (var i = 0; i < Elements.Count; ++i)
        {
            var element = Elements[i];
            // Values equal to the mean go right. If all coordinates are equal, the left child is
            // empty and the right child holds every element.
            if (GetCoordinate(element) < SplitValue)
            {
                listLeft.Add(element);
            }
            else
            {
                listRight.Add(element);
            }
        }

        // The left region runs up to SplitValue and the right region starts from it, so the two
        // regions share the boundary line.
        Left = new KdTreeNode<TPoint, TValue>(listLeft, SpaceRectangle.Split(SplitByX, false, SplitValue),
            _pointOperations, !SplitByX, Depth + 1);
        Right = new KdTreeNode<TPoint, TValue>(listRight, SpaceRectangle.Split(SplitByX, true, SplitValue),
            _pointOperations, !SplitByX, Depth + 1);
        // IsLeaf is cleared only after both children exist; the tree's descent relies on children
        // being present whenever IsLeaf is false.
        IsLeaf = false;
    }

    [Pure]
    private double GetCoordinate(KdTreeElement<TPoint, TValue> element)
    {
        // Only X or Y is read; Z is never used for splitting.
        return SplitByX ? _pointOperations.GetCoordinate(element.Point, Axis.X) :
            _pointOperations.GetCoordinate(element.Point, Axis.Y);
    }
}
