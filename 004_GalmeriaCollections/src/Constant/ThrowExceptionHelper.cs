/*
 * Holds one never-returning helper that raises an InvalidOperationException with a fixed message.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.Collections.Constant;

internal static class ThrowExceptionHelper
{
    [DoesNotReturn]
    public static void ResultAlreadyBuilt() => throw new InvalidOperationException("Collection already moved to constant");
}
