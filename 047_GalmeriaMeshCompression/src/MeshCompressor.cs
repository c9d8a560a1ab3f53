using Galmeria.Mesh;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Guard;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Extensions;
using Galmeria.Geometry.Compression;
using System.Numerics;
using Ns = Galmeria.Geometry.Compression;
using static Galmeria.Common.InternationalSystemOfUnits.Access.ValueObjectsAccess;

namespace Galmeria.MeshCompression;

/// <summary>
/// Provides thread safe members for compressing and decompressing <see cref="Mesh.Mesh"/> objects. 
/// </summary>
public static class MeshCompressor
{
    private const int ComponentsPerPosition = 3;//Vector3,Point3D
    private const int VerticesInTriangle = 3;
    private const int DefaultCompressionSpeed = 0;
    private const EncodingOptions.EncodingMethod DefaultEncodingMethod = EncodingOptions.EncodingMethod.EdgeBreaking;

    private const float MeshPrecision = 0.00001f;
    private const int MaxQuantization = 30;
    private const int MinQuantization = 1;
    private const int NoQuantization = 0;


    /// <summary>
    /// Converts the specified vertices and faces into a <see cref="CompressedMesh"/> object.
    /// </summary>
    /// <param name="vertices">Holds the collection of vertices in mesh.</param>
    /// <param name="faces">Holds the collection indices that refer to vertex/face pairs in mesh.</param>
    /// <exception cref="ArgumentException"><paramref name="vertices"/> / <paramref name="faces"/> has its default value.</exception> 
    /// <seealso cref="CompressedMesh"/>
    public static CompressedMesh ToCompressedMesh( ReadOnlyList<Position3D> vertices, ReadOnlyList<int> faces )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized( vertices.IsValid, nameof( vertices ) );
        Guard.ThrowIf.Argument.IsStructNotInitialized( faces.IsValid, nameof( faces ) );

        byte[] buffer = Compress( vertices, faces );
        // The mesh is rebuilt from the buffer rather than kept from the input, so it carries the
        // precision loss of quantization; an invalid input gives an empty buffer and
        // Mesh.Mesh.Empty.
        return new CompressedMesh( Decompress( buffer ), buffer );
    }


    /// <summary>
    /// Converts the specified mesh into a <see cref="CompressedMesh"/> object.
    /// </summary>
    /// <param name="mesh">Holds the <see cref="Mesh.Mesh"/> object.</param>
    /// <exception cref="ArgumentNullException"><paramref name="mesh"/> is undefined.</exception>
    /// <seealso cref="CompressedMesh"/>
    public static CompressedMesh ToCompressedMesh( Mesh.Mesh mesh )
    {
        Guard.ThrowIf.Argument.IsNull( mesh, nameof( mesh ) );

        return ToCompressedMesh( mesh.Vertices.ToReadOnly(), mesh.Faces.ToReadOnly() );
    }


    /// <summary>
    /// Converts the specified buffer into a <see cref="CompressedMesh"/> object.
    /// </summary>
    /// <param name="byteRepresentation">Holds a body compressed <see cref="Mesh"/> object.</param>
    /// <exception cref="ArgumentNullException"><paramref name="byteRepresentation"/> is undefined.</exception>
    /// <seealso cref="CompressedMesh"/>
    public static CompressedMesh ToCompressedMesh( byte[] byteRepresentation )
    {
        Guard.ThrowIf.Argument.IsNull( byteRepresentation, nameof( byteRepresentation ) );

        // The buffer is kept as given, so later changes to the caller's array also change
        // ByteRepresentation.
        return new CompressedMesh( Decompress( byteRepresentation ), byteRepresentation );
    }



    /// <summary>
    /// Compress the specified Mesh into a buffer.
    /// </summary>
    /// <param name="vertices">Holds a collection of vertices of the <see cref="Mesh"/> object.</param>
    /// <param name="faces">Holds a collection vertex indices that describes the triangles of the <see cref="Mesh"/> object.</param>
    /// <exception cref="ArgumentException"><paramref name="vertices"/>/<paramref name="faces"/> has its default value.</exception>
    internal static byte[] Compress( ReadOnlyList<Position3D> vertices, ReadOnlyList<int> faces )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized( vertices.IsValid, nameof( vertices ) );
        Guard.ThrowIf.Argument.IsStructNotInitialized( faces.IsValid, nameof( faces ) );

        // An empty or non-triangle mesh yields an empty buffer instead of an exception; Decompress
        // turns that empty buffer back into Mesh.Mesh.Empty.
        if( !IsValidTriangleMesh( vertices, faces ) ) { return Array.Empty<byte>(); }

        var options = new Ns.EncodingOptions
        {
            EncodeSpeed = DefaultCompressionSpeed,
            DecodeSpeed = DefaultCompressionSpeed,
            CurrentEncodingMethod = DefaultEncodingMethod,
            PositionQuantization = CalculateQuantization( vertices, MeshPrecision ),
            NormalQuantization = NoQuantization,
            TextureCoordinateQuantization = NoQuantization
        };

        // The callback receives a span that may not outlive the call, so it is copied into an
        // array held by this reference.
        Reference<byte[]?> compressedValue = new();
        Ns.MeshCompressor.Compress( ToMeshWrapper( vertices, faces ), options, ( span, state ) => state.Value = span.ToArray(), compressedValue );
        // Throws if the callback never ran, so a null buffer is never returned.
        Guard.ThrowIf.Field.IsNull( compressedValue.Value, nameof( compressedValue.Value ) );
        return compressedValue.Value;
    }


    /// <summary>
    /// Decompress the specified buffer into a <see cref="Mesh"/> object.
    /// </summary>
    /// <param name="compressedMesh">Holds a compress <see cref="Mesh"/>.</param>
    /// <exception cref="ArgumentNullException"><paramref name="compressedMesh"/> is undefined.</exception>
    internal static Mesh.Mesh Decompress( byte[] compressedMesh )
    {
        Guard.ThrowIf.Argument.IsNull( compressedMesh, nameof( compressedMesh ) );
        // The empty buffer written for invalid meshes is answered here without calling the
        // decoder.
        if( compressedMesh.IsEmpty() ) { return Mesh.Mesh.Empty; }
        return Ns.MeshCompressor.Decompress( compressedMesh, mesh => ToMeshData( mesh ) );
    }


    private static bool InRange( int value, int min, int max ) => min <= value && value <= max;


    /// <summary>
    /// Calculate quantization for vertices buffer.  
    /// </summary>
    /// <param name="vertices">Holds the collection of vertices in mesh.</param>
    /// <param name="requiredPrecision">Holds the required mesh precision.</param>
    /// <exception cref="ArgumentException"><paramref name="requiredPrecision"/> is zero.</exception>
    private static int CalculateQuantization( ReadOnlyList<Position3D> vertices, float requiredPrecision )
    {
        Guard.ThrowIf.Argument.IsZero( requiredPrecision, nameof( requiredPrecision ) );

        BoundingBox3D bounding = BoundingBox3D.Create( vertices.AsEnumerable() );
        double bboxLengthX = Meter.ValueInMeter( bounding.XSize().Meter );
        double bboxLengthY = Meter.ValueInMeter( bounding.YSize().Meter );
        double bboxLengthZ = Meter.ValueInMeter( bounding.ZSize().Meter );

        double longestSide = Math.Max( Math.Max( bboxLengthX, bboxLengthY ), bboxLengthZ );

        // A box smaller than the precision, including a single point, would give a zero or
        // negative bit count, so quantization is turned off.
        if( longestSide < MeshPrecision ) { return NoQuantization; }

        // Bits needed so a step of longestSide / 2^bits is no larger than the precision; for a 10
        // m side, 10 / 0.00001 = 1,000,000, and log2 of that is about 19.93, giving 20 bits.
        int quantization = Convert.ToInt32( Math.Ceiling( Math.Log2( longestSide / requiredPrecision ) ) );

        // A count above 30 bits, which needs a side longer than about 10,737 m, falls back to no
        // quantization rather than being clamped.
        return !InRange( quantization, MinQuantization, MaxQuantization ) ? NoQuantization : quantization;
    }


    private static bool IsValidTriangleMesh( ReadOnlyList<Position3D> vertices, ReadOnlyList<int> faces )
    {
        if( vertices.IsEmpty ) { return false; }

        // Indices are only checked for count; values out of vertex range are passed to the encoder
        // as they are.
        if( faces.IsEmpty || faces.Count % VerticesInTriangle != 0 ) { return false; }

        return true;
    }


    private static MeshWrapper ToMeshWrapper( ReadOnlyList<Position3D> vertices, ReadOnlyList<int> faces )
    {
        // Positions are flattened as x, y, z per vertex in meters, which ToMeshData reads back in
        // the same order.
        float[] positions = new float[vertices.Count * ComponentsPerPosition];
        int[] triangles = faces.ToArray();
            
        int index = default;

        foreach( Position3D vertice in vertices )
        {
            // Converting to float loses precision for large coordinates before quantization is
            // applied.
            positions[index++] = Convert.ToSingle( Meter.ValueInMeter( vertice.X ) );
            positions[index++] = Convert.ToSingle( Meter.ValueInMeter( vertice.Y ) );
            positions[index++] = Convert.ToSingle( Meter.ValueInMeter( vertice.Z ) );
        }

        // Normals and texture coordinates are passed empty, which fits their quantization being
        // turned off in the options.
        return new MeshWrapper( positions.AsSpan(), triangles.AsSpan(), ReadOnlySpan<float>.Empty, ReadOnlySpan<float>.Empty );
    }


    private static Mesh.Mesh ToMeshData( MeshWrapper mesh )
    {
        // VertexCount only sets the capacity; the loop below reads every position triple.
        List<Position3D> vertices = new( mesh.VertexCount );

        // Steps by three components; a Positions length not divisible by three would read past the
        // end on the last step.
        for( int index = 0; index < mesh.Positions.Length; index += ComponentsPerPosition )
        {
            vertices.Add( new Position3D(
                    Meter.FromMeter( mesh.Positions[index] ),
                    Meter.FromMeter( mesh.Positions[index + 1] ),
                    Meter.FromMeter( mesh.Positions[index + 2] ) ) );
        }

        int[] triangles = mesh.Triangles.ToArray();

        return new Mesh.Mesh( vertices, triangles );
    }

    
    private sealed class Reference<T>
    {
        public T? Value { get; set; }
    }
}
