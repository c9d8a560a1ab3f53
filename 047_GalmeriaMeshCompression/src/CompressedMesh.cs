using Galmeria.Mesh;
using Guard;
using System.Text;

namespace Galmeria.MeshCompression;

/// <summary>
/// Represents a compressed Mesh object.
/// </summary>
public sealed record CompressedMesh
{
    /// <summary>
    /// Holds the exact buffer Mesh was decoded from, so Mesh shows what any later decompression of
    /// this buffer yields.
    /// </summary>
    private readonly byte[] _byteRepresentation;

    /// <summary>
    /// Gets the mesh.
    /// </summary>
    public Mesh.Mesh Mesh { get; }


    /// <summary>
    /// Gets the compressed buffer.
    /// </summary>
    internal byte[] ByteRepresentation => _byteRepresentation;


    /// <summary>
    /// Initializes a new instance of the <see cref="CompressedMesh"/> class using the specified parameters.
    /// </summary>
    /// <param name="mesh">Holds the <see cref="Mesh"/> object.</param>
    /// <param name="byteRepresentation">Holds compressed buffer.</param>
    internal CompressedMesh( Mesh.Mesh mesh, byte[] byteRepresentation )
    {
        Guard.ThrowIf.Argument.IsNull( mesh, nameof( mesh ) );
        Guard.ThrowIf.Argument.IsNull( byteRepresentation, nameof( byteRepresentation ) );

        Mesh = mesh;
        _byteRepresentation = byteRepresentation;
    }

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append( nameof( CompressedMesh ) );
        builder.Append( " { " );
        // PrintMembers always returns true, so a space always precedes the closing brace.
        if( PrintMembers( builder ) )
        {
            builder.Append( ' ' );
        }
        builder.Append( '}' );
        return builder.ToString();
    }

    private bool PrintMembers( StringBuilder builder )
    {
        // Throws InsufficientExecutionStackException rather than overflowing the stack if printing
        // members recurses deeply.
        System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
        // The buffer is left out, so the string stays short whatever the buffer size.
        builder.Append( "Mesh = " ); builder.Append( Mesh );
        return true;
    }
}
