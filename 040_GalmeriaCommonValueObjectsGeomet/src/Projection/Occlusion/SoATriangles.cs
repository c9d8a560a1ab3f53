using System.Numerics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection.Occlusion {
	public sealed class SoATriangles {

		//A padded length is a way to make the vectorized part of your loop more efficient
		//by rounding the triangle count up to a multiple of the vector size.
		//This allows the inner loop to run a fixed number of iterations per vector operation,
		//avoiding messy boundary handling and maximizing SIMD utilization.

		public int PaddedCount { get; }

		/// <summary>
		/// Nine planes of PaddedCount floats each, in the order V1X..V3Z.
		/// </summary>
		private readonly float[] _data;

		public Span<float> V1X => _data.AsSpan( 0, PaddedCount );
		public Span<float> V1Y => _data.AsSpan( PaddedCount, PaddedCount );
		public Span<float> V1Z => _data.AsSpan( 2 * PaddedCount, PaddedCount );

		public Span<float> V2X => _data.AsSpan( 3 * PaddedCount, PaddedCount );
		public Span<float> V2Y => _data.AsSpan( 4 * PaddedCount, PaddedCount );
		public Span<float> V2Z => _data.AsSpan( 5 * PaddedCount, PaddedCount );

		public Span<float> V3X => _data.AsSpan( 6 * PaddedCount, PaddedCount );
		public Span<float> V3Y => _data.AsSpan( 7 * PaddedCount, PaddedCount );
		public Span<float> V3Z => _data.AsSpan( 8 * PaddedCount, PaddedCount );

		public int Count { get; }

		/// <summary>
		/// Index of the next slot Add writes; never exceeds Count.
		/// </summary>
		private int _firstFreeSlot = 0;

		/// <summary>
		/// Count is fixed here; slots not yet added stay zero. Example: 10 triangles with width 8
		/// give PaddedCount 16 and 144 floats.
		/// </summary>
		public SoATriangles( int initialCount = 8 ) {
			Count = initialCount;

			// Zero triangles means zero padding and no SIMD loads.
			if ( initialCount == 0 ) {
				PaddedCount = 0;
				_data = Array.Empty<float>();
				return;
			}

			// Round up to next multiple of SIMD width
			// Padding, the process of increasing the size of an array
			// to a multiple of the SIMD width (e.g., 8 floats for 256-bit AVX).
			PaddedCount = (initialCount + SimdWidth - 1) / SimdWidth * SimdWidth;

			// 9 arrays (vertices A, B, C each with x, y, z) packed into one big array
			var length = 9 * PaddedCount;
			_data = new float[length];
		}

		// A static (read-only) property returning an empty instance
		public static SoATriangles Empty => new SoATriangles( 0 );

		/// <summary>
		/// Lanes per Vector&lt;float&gt;, e.g. 8 for 256-bit AVX; depends on the running hardware.
		/// </summary>
		public static int SimdWidth => Vector<float>.Count; // Hardware SIMD width

		// Writes a triangle into the first free slot.
		public void Add( in Vector3 v1, in Vector3 v2, in Vector3 v3 ) {
			// Throws once Count triangles have been written; the padding slots are never filled.
			Guard.ThrowIf.Precondition.Failed( _firstFreeSlot < Count, $"Collection is full. Cannot add more than {Count} triangles." );

			V1X[_firstFreeSlot] = v1.X;
			V1Y[_firstFreeSlot] = v1.Y;
			V1Z[_firstFreeSlot] = v1.Z;

			V2X[_firstFreeSlot] = v2.X;
			V2Y[_firstFreeSlot] = v2.Y;
			V2Z[_firstFreeSlot] = v2.Z;

			V3X[_firstFreeSlot] = v3.X;
			V3Y[_firstFreeSlot] = v3.Y;
			V3Z[_firstFreeSlot] = v3.Z;

			_firstFreeSlot++;
		}

	}
}
