/*
 * Builds a bounding volume hierarchy over a triangle list and answers ray queries by passing each
 * leaf whose box the ray crosses to a caller's handler. Construction permutes an index array in
 * place. Each node takes its bounds, picks a split axis that prefers X or Y, partitions its range
 * by triangle centroid against the bounds' midpoint, and recurses; small or unsplittable ranges
 * become leaves that hold triangles in structure-of-arrays form. Queries walk the tree with an
 * explicit stack and stop at the first leaf the handler accepts. The tree can also be flattened
 * into index-linked node and triangle arrays for GPU use.
 */
using Galmeria.Common.ValueObjects.Geometry.Projection.Data;
using Galmeria.Extensions;
using Microsoft.Extensions.ObjectPool;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Intrinsics;
using System.Runtime.Intrinsics.X86;
using SoATriangles = Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion.ISpatialAcceleratorForOcclusion.SoATriangles;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

// BVH ускоритель для векторных окклюзии
internal sealed class BvhAccelerator : ISpatialAcceleratorForOcclusion
{
    /// <summary>
    /// Null until Build runs; while null, traversal returns false and serialization yields empty
    /// arrays. Build replaces it, discarding any earlier tree.
    /// </summary>
    private BvhNode _root;

    /// <summary>
    /// Leaves the tree empty, so Build must be called before queries find anything.
    /// </summary>
    public BvhAccelerator()
    {
        // Пустой конструктор - ничего не делает
    }

    /// <summary>
    /// Combined with the check in BuildNode, any range of fewer than 4 triangles becomes a leaf.
    /// Larger leaves appear only when a split leaves one side empty.
    /// </summary>
    private const int MaxTrianglesPerLeaf = 2;
    private const int MinTrianglesForSplit = 4;

    public BvhAccelerator(IReadOnlyList<Triangle3D> triangles)
    {
        Build(triangles);
    }

    public static implicit operator BvhAccelerator(Triangle3D[] triangles)
    {
        return new BvhAccelerator(triangles);
    }

    /// <summary>
    /// The input list is never copied or reordered; the tree is built over an identity index array
    /// that BuildNode permutes. An empty list still yields a root: a leaf with no triangles whose
    /// bounds stay at float.MaxValue and float.MinValue.
    /// </summary>
    public void Build(IReadOnlyList<Triangle3D> triangles)
    {
        var indices = new int[triangles.Count];

        for (int i = 0; i < triangles.Count; i++)
        {
            indices[i] = i;
        }

        _root = BuildNode(triangles, indices, 0, triangles.Count);
    }

    /// <summary>
    /// Owns the index range [start, start+count). After Partition, the left child takes the lower
    /// part and the right child the rest, so children never share triangles.
    /// </summary>
    private static BvhNode BuildNode(IReadOnlyList<Triangle3D> allTriangles, int[] triangleIndices, int start, int count)
    {
        var node = new BvhNode();

        var bounds = CalculateBounds(allTriangles, triangleIndices, start, count);
        node.Bounds = bounds;

        if (count <= MaxTrianglesPerLeaf || count < MinTrianglesForSplit)
        {
            node.IsLeaf = true;
            var soa = new SoATriangles(count);
            for (int i = 0; i < count; i++)
            {
                var tri = allTriangles[triangleIndices[start + i]];
                soa.Add(tri.V1, tri.V2, tri.V3);
            }
            node.SoATriangles = soa;
            return node;
        }

        int axis = GetAxisForZParallelSplit(bounds);

        // The split is at the middle of the node's bounds, not at the median triangle, so the
        // halves can be uneven.
        float center = axis switch
        {
            0 => (bounds.Min.X + bounds.Max.X) * 0.5f,
            1 => (bounds.Min.Y + bounds.Max.Y) * 0.5f,
            _ => (bounds.Min.Z + bounds.Max.Z) * 0.5f
        };

        float splitPos = center;
        int mid = Partition(allTriangles, triangleIndices, start, count, axis, splitPos);

        int leftCount = mid - start;
        int rightCount = count - leftCount;

        // If every centroid falls on one side, for example because all share the same coordinate
        // on the axis, the split makes no progress. The whole range then becomes one leaf instead
        // of recursing without end.
        if (leftCount > 0 && rightCount > 0)
        {
            node.Left = BuildNode(allTriangles, triangleIndices, start, leftCount);
            node.Right = BuildNode(allTriangles, triangleIndices, mid, rightCount);
        }
        else
        {
            node.IsLeaf = true;
            var soa = new SoATriangles(count);
            for (int i = 0; i < count; i++)
            {
                var tri = allTriangles[triangleIndices[start + i]];
                soa.Add(tri.V1, tri.V2, tri.V3);
            }
            node.SoATriangles = soa;
        }

        return node;
    }

    /// <summary>
    /// Among extents above 1e-5, picks the longer of X and Y; Z is used only when the box is flat
    /// in both X and Y. Example: size (3, 5, 100) picks Y, despite Z being longest.
    /// </summary>
    private static int GetAxisForZParallelSplit(Aabb bounds)
    {
        var size = bounds.Max - bounds.Min;
        const float threshold = 1e-5f;

        bool xLong = size.X > threshold;
        bool yLong = size.Y > threshold;

        if (xLong & yLong)
        {
            return size.X >= size.Y ? 0 : 1;
        }

        if (xLong)
        {
            return 0;
        }

        if (yLong)
        {
            return 1;
        }

        return 2;
    }

    private static Aabb CalculateBounds(IReadOnlyList<Triangle3D> triangles, int[] indices, int start, int count)
    {
        // The SIMD path needs at least one full group of four triangles. With count 0 the scalar
        // loop leaves the bounds inverted.
        if (Sse.IsSupported && count >= 4)
        {
            return CalculateBoundsSimd(triangles, indices, start, count);
        }

        var min = new Vector3(float.MaxValue);
        var max = new Vector3(float.MinValue);

        for (int i = start; i < start + count; i++)
        {
            var tri = triangles[indices[i]];
            min = Vector3.Min(min, Vector3.Min(tri.V1, Vector3.Min(tri.V2, tri.V3)));
            max = Vector3.Max(max, Vector3.Max(tri.V1, Vector3.Max(tri.V2, tri.V3)));
        }

        return new Aabb(min, max);
    }

    /// <summary>
    /// Loads the same coordinate of four triangles into one vector, so each Sse.Min or Max updates
    /// four running extremes at once. The four lanes are then folded into one value, and the
    /// leftover triangles are added one at a time. Example: count 6 gives simdCount 4, one vector
    /// pass and two scalar triangles.
    /// </summary>
    private static Aabb CalculateBoundsSimd(IReadOnlyList<Triangle3D> triangles, int[] indices, int start, int count)
    {
        // SSE использует 128-битные векторы (4 float за раз)
        var minX = Vector128.Create(float.MaxValue);
        var minY = Vector128.Create(float.MaxValue);
        var minZ = Vector128.Create(float.MaxValue);
        var maxX = Vector128.Create(float.MinValue);
        var maxY = Vector128.Create(float.MinValue);
        var maxZ = Vector128.Create(float.MinValue);

        // Обрабатываем треугольники пакетами по 4
        int simdCount = count / 4 * 4;
        for (int i = start; i < start + simdCount; i += 4)
        {
            // V1
            var v0x0 = Vector128.Create(
                triangles[indices[i]].V1.X,
                triangles[indices[i + 1]].V1.X,
                triangles[indices[i + 2]].V1.X,
                triangles[indices[i + 3]].V1.X);
            var v0y0 = Vector128.Create(
                triangles[indices[i]].V1.Y,
                triangles[indices[i + 1]].V1.Y,
                triangles[indices[i + 2]].V1.Y,
                triangles[indices[i + 3]].V1.Y);
            var v0z0 = Vector128.Create(
                triangles[indices[i]].V1.Z,
                triangles[indices[i + 1]].V1.Z,
                triangles[indices[i + 2]].V1.Z,
                triangles[indices[i + 3]].V1.Z);

            // Min/Max для V1
            minX = Sse.Min(minX, v0x0);
            minY = Sse.Min(minY, v0y0);
            minZ = Sse.Min(minZ, v0z0);
            maxX = Sse.Max(maxX, v0x0);
            maxY = Sse.Max(maxY, v0y0);
            maxZ = Sse.Max(maxZ, v0z0);

            // Аналогично для V2 и V3
            var v1x = Vector128.Create(
                triangles[indices[i]].V2.X,
                triangles[indices[i + 1]].V2.X,
                triangles[indices[i + 2]].V2.X,
                triangles[indices[i + 3]].V2.X);
            var v1y = Vector128.Create(
                triangles[indices[i]].V2.Y,
                triangles[indices[i + 1]].V2.Y,
                triangles[indices[i + 2]].V2.Y,
                triangles[indices[i + 3]].V2.Y);
            var v1z = Vector128.Create(
                triangles[indices[i]].V2.Z,
                triangles[indices[i + 1]].V2.Z,
                triangles[indices[i + 2]].V2.Z,
                triangles[indices[i + 3]].V2.Z);

            minX = Sse.Min(minX, v1x);
            minY = Sse.Min(minY, v1y);
            minZ = Sse.Min(minZ, v1z);
            maxX = Sse.Max(maxX, v1x);
            maxY = Sse.Max(maxY, v1y);
            maxZ = Sse.Max(maxZ, v1z);

            var v2x = Vector128.Create(
                triangles[indices[i]].V3.X,
                triangles[indices[i + 1]].V3.X,
                triangles[indices[i + 2]].V3.X,
                triangles[indices[i + 3]].V3.X);
            var v2y = Vector128.Create(
                triangles[indices[i]].V3.Y,
                triangles[indices[i + 1]].V3.Y,
                triangles[indices[i + 2]].V3.Y,
                triangles[indices[i + 3]].V3.Y);
            var v2z = Vector128.Create(
                triangles[indices[i]].V3.Z,
                triangles[indices[i + 1]].V3.Z,
                triangles[indices[i + 2]].V3.Z,
                triangles[indices[i + 3]].V3.Z);

            minX = Sse.Min(minX, v2x);
            minY = Sse.Min(minY, v2y);
            minZ = Sse.Min(minZ, v2z);
            maxX = Sse.Max(maxX, v2x);
            maxY = Sse.Max(maxY, v2y);
            maxZ = Sse.Max(maxZ, v2z);
        }

        // Горизонтальная редукция для получения итоговых min/max
        var finalMin = new Vector3(
            Math.Min(Math.Min(minX.GetElement(0), minX.GetElement(1)), Math.Min(minX.GetElement(2), minX.GetElement(3))),
            Math.Min(Math.Min(minY.GetElement(0), minY.GetElement(1)), Math.Min(minY.GetElement(2), minY.GetElement(3))),
            Math.Min(Math.Min(minZ.GetElement(0), minZ.GetElement(1)), Math.Min(minZ.GetElement(2), minZ.GetElement(3))));

        var finalMax = new Vector3(
            Math.Max(Math.Max(maxX.GetElement(0), maxX.GetElement(1)), Math.Max(maxX.GetElement(2), maxX.GetElement(3))),
            Math.Max(Math.Max(maxY.GetElement(0), maxY.GetElement(1)), Math.Max(maxY.GetElement(2), maxY.GetElement(3))),
            Math.Max(Math.Max(maxZ.GetElement(0), maxZ.GetElement(1)), Math.Max(maxZ.GetElement(2), maxZ.GetElement(3))));

        // Обработка остальных треугольников
        for (int i = start + simdCount; i < start + count; i++)
        {
            var tri = triangles[indices[i]];
            finalMin = Vector3.Min(finalMin, Vector3.Min(tri.V1, Vector3.Min(tri.V2, tri.V3)));
            finalMax = Vector3.Max(finalMax, Vector3.Max(tri.V1, Vector3.Max(tri.V2, tri.V3)));
        }

        return new Aabb(finalMin, finalMax);
    }

    /// <summary>
    /// Two-pointer partition: indices whose centroid is below splitPos move to the front and the
    /// rest to the back, and the returned i is the first back index. Example: centroids 5,1,7,2
    /// with split 4 swap the first and last entries, giving 2,1,7,5, and return start+2.
    /// </summary>
    private static int Partition(IReadOnlyList<Triangle3D> triangles,
        int[] indices, int start, int count, int axis, float splitPos)
    {
        int i = start;
        int j = start + count - 1;

        while (i <= j)
        {
            while (i <= j && GetTriangleCenter(triangles[indices[i]], axis) < splitPos)
                i++;
            while (i <= j && GetTriangleCenter(triangles[indices[j]], axis) >= splitPos)
                j--;

            if (i < j)
            {
                (indices[j], indices[i]) = (indices[i], indices[j]);
                i++;
                j--;
            }
        }

        return i;
    }

    /// <summary>
    /// Mean of the three vertex coordinates on the axis: 0 is X, 1 is Y, any other value is Z.
    /// </summary>
    private static float GetTriangleCenter(Triangle3D triangle, int axis)
    {
        return axis switch
        {
            0 => (triangle.V1.X + triangle.V2.X + triangle.V3.X) / 3,
            1 => (triangle.V1.Y + triangle.V2.Y + triangle.V3.Y) / 3,
            _ => (triangle.V1.Z + triangle.V2.Z + triangle.V3.Z) / 3
        };
    }

    /// <summary>
    /// Flattens the tree in pre-order. A node's index is its position in nodes, a left child
    /// directly follows its parent, and leaf triangles are appended in visit order. Example: a root
    /// with leaves of 2 and 3 triangles gives nodes root, left, right, with children 1 and 2; the
    /// left leaf has FirstTri 0 and count 2, the right leaf FirstTri 2 and count 3.
    /// </summary>
    public void SerializeForGpu(out GpuBvhNode[] nodes, out GpuTriangle[] triangles)
    {
        var nodeList = new List<GpuBvhNode>();
        var triangleList = new List<GpuTriangle>();
        int triangleIndex = 0;

        if (_root != null)
        {
            SerializeNode(_root, nodeList, triangleList, ref triangleIndex);
        }

        nodes = nodeList.ToArray();
        triangles = triangleList.ToArray();
    }

    private static int SerializeNode(BvhNode node,
        List<GpuBvhNode> nodes, List<GpuTriangle> triangles,
        ref int triIndex)
    {
        // The slot is taken before recursion, so children receive later indices. -1 marks an
        // absent child, or, on an internal node, that it holds no triangles.
        int nodeIndex = nodes.Count;

        var gpuNode = new GpuBvhNode
        {
            AabbMinX = node.Bounds.Min.X,
            AabbMinY = node.Bounds.Min.Y,
            AabbMinZ = node.Bounds.Min.Z,
            AabbMinW = 0f,

            AabbMaxX = node.Bounds.Max.X,
            AabbMaxY = node.Bounds.Max.Y,
            AabbMaxZ = node.Bounds.Max.Z,
            AabbMaxW = 0f,

            LeftChild = -1,
            RightChild = -1,
            FirstTri = -1,
            TriCount = 0,

            IsLeaf = node.IsLeaf ? 1 : 0,
            Padding = 0
        };

        nodes.Add(gpuNode);

        if (node.IsLeaf)
        {
            // Leaf node - записываем треугольники
            gpuNode.FirstTri = triIndex;
            gpuNode.TriCount = node.SoATriangles.Count;

            for (int i = 0; i < node.SoATriangles.Count; i++)
            {
                triangles.Add(new GpuTriangle
                {
                    V1X = node.SoATriangles.V1X[i],
                    V1Y = node.SoATriangles.V1Y[i],
                    V1Z = node.SoATriangles.V1Z[i],
                    V1W = 0f,
                    V2X = node.SoATriangles.V2X[i],
                    V2Y = node.SoATriangles.V2Y[i],
                    V2Z = node.SoATriangles.V2Z[i],
                    V2W = 0f,
                    V3X = node.SoATriangles.V3X[i],
                    V3Y = node.SoATriangles.V3Y[i],
                    V3Z = node.SoATriangles.V3Z[i],
                    V3W = 0f
                });
            }
            triIndex += node.SoATriangles.Count;
        }
        else
        {
            // Internal node - рекурсивно сериализуем детей
            if (node.Left != null)
            {
                gpuNode.LeftChild = SerializeNode(node.Left, nodes, triangles, ref triIndex);
            }

            if (node.Right != null)
            {
                gpuNode.RightChild = SerializeNode(node.Right, nodes, triangles, ref triIndex);
            }
        }

        // Child indices and the triangle range are set after Add, so the finished node is written
        // back into its reserved slot.
        nodes[nodeIndex] = gpuNode; // Обновляем структуру
        return nodeIndex;
    }

    /// <summary>
    /// Depth-first walk that tests each node's box before descending and hands each hit leaf to
    /// handler. The first true from handler ends the walk with true. Boxes are tested only from the
    /// origin forward, using the default t range.
    /// </summary>
    public bool TraverseRayIntersectionsSoA<TContext>(Vector3 rayOrigin, Vector3 rayDirection,
        Func<SoATriangles, TContext, bool> handler, TContext context)
    {
        if (_root == null)
        {
            return false;
        }

        // When X and Y direction are both under 1e-6, the cheaper Z-parallel box test is used,
        // ignoring those tiny components.
        bool isZParallel = Math.Abs(rayDirection.X) < 1e-6f && Math.Abs(rayDirection.Y) < 1e-6f;

        // The stack is obtained through a handle that the using declaration disposes on every
        // exit, including the early return.
        using var handle = Common.ValueObjects.Geometry.BVH.StackPool<BvhNode>.Instance.GetHandler<Stack<BvhNode>>(out var stack);
        {
            stack.Push(_root);
            {
                while (stack.Count > 0)
                {
                    var node = stack.Pop();
                    {
                        // Быстрая проверка AABB для Z-лучей
                        bool intersects = isZParallel
                            ? node.Bounds.IntersectsZParallelRay(rayOrigin, rayDirection.Z)
                            : node.Bounds.IntersectsRay(rayOrigin, rayDirection);

                        if (intersects)
                        {
                            if (node.IsLeaf)
                            {
                                // Обрабатываем SoA структуру напрямую
                                if (handler(node.SoATriangles, context))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                // Добавляем дочерние узлы в стек
                                if (node.Left != null)
                                {
                                    stack.Push(node.Left);
                                }

                                // Right is pushed last and so popped first. Right subtrees
                                // therefore reach handler before left ones, which matters only
                                // when handler stops the walk.
                                if (node.Right != null)
                                {
                                    stack.Push(node.Right);
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Adapter for handlers that take Triangle3D lists: each hit leaf is rebuilt into a new list,
    /// one allocation per leaf. Handler and context travel as a tuple so the lambda can be static
    /// and capture nothing.
    /// </summary>
    public bool TraverseRayIntersections<TContext>(Vector3 rayOrigin, Vector3 rayDirection, Func<IReadOnlyList<Triangle3D>, TContext, bool> handler, TContext context)
    {
        return this.TraverseRayIntersectionsSoA(rayOrigin, rayDirection, static (soa, ctx) =>
        {
            // Конвертируем обратно в Triangle3D для совместимости
            var triangles = new List<Triangle3D>(soa.Count);
            for (int i = 0; i < soa.Count; i++)
            {
                var v1 = new Vector3(soa.V1X[i], soa.V1Y[i], soa.V1Z[i]);
                var v2 = new Vector3(soa.V2X[i], soa.V2Y[i], soa.V2Z[i]);
                var v3 = new Vector3(soa.V3X[i], soa.V3Y[i], soa.V3Z[i]);
                triangles.Add(new Triangle3D(v1, v2, v3));
            }

            return ctx.Item1(triangles, ctx.Item2);
        }, (handler, context));
    }

    /// <summary>
    /// Bounds encloses every triangle below the node. Leaves carry SoATriangles, while internal
    /// nodes built here always have both children and no triangles.
    /// </summary>
    private sealed class BvhNode
    {
        public Aabb Bounds { get; set; }
        public bool IsLeaf { get; set; }
        public SoATriangles SoATriangles { get; set; }
        public BvhNode Left { get; set; }
        public BvhNode Right { get; set; }
    }
}
