using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Guard
{
    /// <summary>
    /// Returned by the argument checks: <c>ThrowIf.Argument.IsNull(a).ThrowIf.Argument.IsNull(b)</c>.
    /// </summary>
    public readonly struct ThrowIfChain
    {
        public ThrowIfChainRoot ThrowIf => default;
    }

    public readonly struct ThrowIfChainRoot
    {
        public ThrowIfChainArgument Argument => default;
    }

    /// <summary>
    /// The chained argument checks; each hands on to <see cref="Guard.ThrowIf.Argument"/>.
    /// </summary>
    public readonly struct ThrowIfChainArgument
    {
        public ThrowIfChain IsNull<T>([NotNull] T? value, [CallerArgumentExpression(nameof(value))] string? name = null)
            => global::Guard.ThrowIf.Argument.IsNull(value, name);

        public ThrowIfChain IsStructNotInitialized([DoesNotReturnIf(false)] bool isValid, [CallerArgumentExpression(nameof(isValid))] string? name = null)
            => global::Guard.ThrowIf.Argument.IsStructNotInitialized(isValid, name);
    }
}
