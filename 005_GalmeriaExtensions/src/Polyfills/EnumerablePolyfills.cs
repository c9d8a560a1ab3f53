#if NETFRAMEWORK
using System.Collections;

namespace System.Linq;

/// <summary>
/// net48 stand-in for Enumerable.TryGetNonEnumeratedCount (.NET 6+), which EnumerableExtensions calls.
/// </summary>
internal static class EnumerablePolyfills
{
	public static bool TryGetNonEnumeratedCount<T>(this IEnumerable<T> source, out int count)
	{
		switch (source)
		{
			case ICollection<T> collection:
				count = collection.Count;
				return true;
			case ICollection collection:
				count = collection.Count;
				return true;
			default:
				count = 0;
				return false;
		}
	}
}
#endif
