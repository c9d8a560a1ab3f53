/*
 * Two guards: a nonzero native error code raises MeshCompressionException, and a false
 * precondition raises InvalidOperationException with the given message.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Geometry.Compression;

internal static class ThrowIf
{
    public static void MeshCompressionFailed(int errorCode)
    {
        if (errorCode != DracoApi.GalmeriaErrorCode.None)
            throw new MeshCompressionException(errorCode);
    }

    public static class Precondition
    {
        /// <summary>
        /// DoesNotReturnIf(false) lets flow analysis treat the condition as true after the call.
        /// </summary>
        public static void Failed([DoesNotReturnIf(false)] bool precondition, string message)
        {
            if (!precondition)
                throw new InvalidOperationException(message);
        }
    }
}
