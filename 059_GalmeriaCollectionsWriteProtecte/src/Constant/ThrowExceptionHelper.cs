/*
 * Throws an InvalidOperationException reporting that a collection has already been moved to its
 * constant form.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Collections.WriteProtected.Constant;

internal static class ThrowExceptionHelper
{
    [DoesNotReturn]
    public static void ResultAlreadyBuilt() => throw new InvalidOperationException("Collection already moved to constant");
}
