using System.Diagnostics.CodeAnalysis;

namespace Guard;

/// <summary>
/// The throw helper that EnumerableExtensions calls. Internal, so that it clashes with no other
/// ThrowHelper in the namespaces that the callers of this assembly import.
/// </summary>
internal static class ThrowHelper
{
	[DoesNotReturn]
	public static void ThrowArgumentException(string paramName) =>
		throw new ArgumentException("The sequence does not hold a whole number of groups.", paramName);
}
