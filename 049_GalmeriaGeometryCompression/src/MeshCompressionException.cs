namespace Galmeria.Geometry.Compression;

internal sealed class MeshCompressionException : Exception
{
    internal MeshCompressionException(int dracoErrorCode) : base(MakeHumanReadable(dracoErrorCode))
    {
    }

    /// <summary>
    /// Maps codes from DracoApi.GalmeriaErrorCode to messages; InvalidEncodingArguments has no case
    /// and falls to "unknown error".
    /// </summary>
    private static string MakeHumanReadable(int dracoErrorCode) => dracoErrorCode switch
    {
        DracoApi.GalmeriaErrorCode.None => throw new InvalidOperationException("error code does not describe any error"),
        DracoApi.GalmeriaErrorCode.NullArgument => "one of arguments from C# code was null",
        DracoApi.GalmeriaErrorCode.NonPositiveCountArgument => "one of count arguments from C# was non-positive",
        DracoApi.GalmeriaErrorCode.DataCorruptedNoPositions => "corrupted data",
        _ => "unknown error"
    };
}
