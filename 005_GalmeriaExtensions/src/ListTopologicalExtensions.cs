/*
 * Depth-first topological sort: each item is added after the dependencies reported for it, and a
 * visited set keeps every item to one entry. The result is a list built eagerly, not a lazy
 * sequence.
 */
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class ListTopologicalExtensions
{
	public static IEnumerable<T> TopologicalSort<T>(
		this IEnumerable<T> source, 
		Func<T, IEnumerable<T>?> dependencies,
		bool throwOnCycle = false)
	{
		ThrowIf.Argument.IsNull(source,nameof(source));
		ThrowIf.Argument.IsNull(dependencies, nameof(dependencies));

		var sorted = new List<T>();
		var visited = new HashSet<T>();

		foreach (var item in source)
			Visit(item, visited, sorted, dependencies, throwOnCycle);

		return sorted;
	}

	private static void Visit<T>(T item,
		HashSet<T> visited,
		List<T> sorted,
		Func<T, IEnumerable<T>?> getDependencies,
		bool throwOnCycle)
	{
		if (!visited.Contains(item))
		{
			visited.Add(item);
			
			var dependencies = getDependencies(item);
			ThrowIf.Variable.IsNull(dependencies,nameof(dependencies));
			
			foreach (var dependency in dependencies)
				Visit(dependency, visited, sorted, getDependencies, throwOnCycle);

			sorted.Add(item);
		}
		else
		{
			// An item seen again but not yet in sorted is still on the current path, which marks a
			// cycle. Without throwOnCycle, the cycle is cut and sorting continues.
			if (throwOnCycle && !sorted.Contains(item))
			{
				throw new Exception("Cyclic dependency found");
			}
		}
	}
}
