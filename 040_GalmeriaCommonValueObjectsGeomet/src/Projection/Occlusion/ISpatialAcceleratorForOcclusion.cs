using System;
using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion;

/// <summary>
/// Represents a collection of triangles using a structure-of-arrays (SoA) memory layout for efficient spatial queries
/// and GPU compatibility.
/// </summary>
/// <remarks>The SoATriangles structure stores triangle vertex data in separate arrays for each coordinate,
/// which can improve cache performance and enable direct mapping to GPU buffers. This layout is particularly useful in
/// scenarios such as ray tracing, spatial partitioning, and geometry processing where memory layout and access patterns
/// impact performance. All methods are designed for single-threaded access unless otherwise specified. The collection
/// grows automatically when capacity is exceeded.</remarks>
public interface ISpatialAcceleratorForOcclusion
{
    /// <summary>
    /// Collection of triangles represented by their vertex coordinates:
    /// each triangle consists of nine float values (three vertices, each with X, Y, Z).
    /// </summary>
    public sealed class SoATriangles
    {
        /// <summary>
        /// The nine coordinate arrays are stored as consecutive blocks of capacity floats in one
        /// array. Component k starts at k*capacity, so with capacity 8, V2X starts at index 24.
        /// </summary>
        private float[] _data;       // 9 * capacity
        private int _capacity;
        /// <summary>
        /// Specifies the total number of elements in the collection.
        /// </summary>
        public int Count;

        // Базовые срезы (полная длина capacity)
        private Span<float> _v1X => _data.AsSpan(0, _capacity);
        /// <summary>
        /// These slices depend on _capacity, so they are recomputed on every access and stay valid
        /// after Resize replaces _data.
        /// </summary>
        private Span<float> _v1Y => _data.AsSpan(_capacity, _capacity);
        private Span<float> _v1Z => _data.AsSpan(_capacity * 2, _capacity);
        private Span<float> _v2X => _data.AsSpan(_capacity * 3, _capacity);
        private Span<float> _v2Y => _data.AsSpan(_capacity * 4, _capacity);
        private Span<float> _v2Z => _data.AsSpan(_capacity * 5, _capacity);
        private Span<float> _v3X => _data.AsSpan(_capacity * 6, _capacity);
        private Span<float> _v3Y => _data.AsSpan(_capacity * 7, _capacity);
        private Span<float> _v3Z => _data.AsSpan(_capacity * 8, _capacity);

        /// <summary>
        /// Initializes a new instance of the SoATriangles class with the specified capacity for triangle storage.
        /// </summary>
        /// <param name="capacity">The initial capacity for the collection of triangles. Specifies the number of triangles that can be stored
        /// before resizing is required. Must be a positive integer; the default is 8.</param>
        public SoATriangles(int capacity = 8)
        {
            // A capacity of 0 is allowed, which Empty uses. The first Add then grows the storage
            // to 8.
            Count = 0;
            _capacity = capacity;
            int totalFloats = 9 * capacity;
            _data = new float[totalFloats];
        }

// Public properties with slices to Count

        /// <summary>
        /// Gets a span containing the X-coordinates of the first vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V1X => _v1X.Slice(0, Count);
        
        /// <summary>
        /// Gets a span containing the Y-coordinates of the first vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V1Y => _v1Y.Slice(0, Count);
        
        /// <summary>
        /// Gets a span containing the Z-coordinates of the first vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V1Z => _v1Z.Slice(0, Count);
        
        /// <summary>
        /// Gets a span containing the X-coordinates of the second vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V2X => _v2X.Slice(0, Count);
        
        /// <summary>
        /// Gets a span containing the Y-coordinates of the second vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V2Y => _v2Y.Slice(0, Count);
        
        /// <summary>
        /// Gets a span containing the Z-coordinates of the second vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V2Z => _v2Z.Slice(0, Count);
        
        /// <summary>
        /// Gets a span containing the X-coordinates of the third vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V3X => _v3X.Slice(0, Count);
        
        /// <summary>
        /// Gets a span containing the Y-coordinates of the third vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V3Y => _v3Y.Slice(0, Count);
        
        /// <summary>
        /// Gets a span containing the Z-coordinates of the third vertex for each triangle in the collection.
        /// </summary>
        public Span<float> V3Z => _v3Z.Slice(0, Count);

        /// <summary>
        /// Gets an empty instance of the SoATriangles class.
        /// </summary>
        public static SoATriangles Empty => new(0);

        private void Set(int i, in Vector3 v1, in Vector3 v2, in Vector3 v3)
        {
            _v1X[i] = v1.X; _v1Y[i] = v1.Y; _v1Z[i] = v1.Z;
            _v2X[i] = v2.X; _v2Y[i] = v2.Y; _v2Z[i] = v2.Z;
            _v3X[i] = v3.X; _v3Y[i] = v3.Y; _v3Z[i] = v3.Z;
        }

        /// <summary>
        /// Adds a triangle to a collection, automatically enlarging the size if necessary.
        /// </summary>
        /// <param name="v1">The coordinates of the first vertex of the triangle.</param>
        /// <param name="v2">The coordinates of the second vertex of the triangle.</param>
        /// <param name="v3">The coordinates of the third vertex of the triangle.</param>
        public void Add(in Vector3 v1, in Vector3 v2, in Vector3 v3)
        {
            // _v1X.Length equals _capacity, so this check grows the storage exactly when it is
            // full.
            if (Count >= _v1X.Length)
                Resize();

            // Set writes one triangle across all nine blocks at the same index i.
            Set(Count, in v1, in v2, in v3);
            Count++;
        }

        private void Resize()
        {
            // The capacity doubles, with a minimum of 8 so that growth from 0 works: 0 becomes 8,
            // then 16, then 32.
            int newCapacity = Math.Max(8, _capacity * 2);
            var newData = new float[9 * newCapacity];
            // Each component block is copied separately, because its start offset moves from
            // k*oldCapacity to k*newCapacity. Copying the whole array in one call would mix the
            // components together.
            for (int k = 0; k < 9; k++)
                Array.Copy(_data, k * _capacity, newData, k * newCapacity, Math.Min(Count, _capacity));
            // Spans taken earlier from V1X through V3Z still point to the old array after this
            // assignment, so they must be taken again after any Add.
            _data = newData;
            _capacity = newCapacity;
        }
    }
}
