/*
 * Picks out the predefined families whose description's IfaceType is TFamily, derives from it or
 * implements it, and maps each one through a creator. There is a read-only variant and a mutable
 * variant.
 */
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families;

internal static class FamilyExtensions
{
	internal static IEnumerable<TResult> GetReadOnlyPredefinedFamilies<TFamily, TResult>(this IEnumerable<IReadOnlyFamily> families, Func<IReadOnlyPredefinedFamily, TResult> creator)
	{
		Guard.ThrowIf.Argument.IsNull(families);
		Guard.ThrowIf.Argument.IsNull(creator);

		var facadeType = typeof(TFamily);

		// The null checks run at call time, but the filtering and the creator run lazily, each
		// time the returned sequence is enumerated.
		return families
			.OfType<IReadOnlyPredefinedFamily>()
			.Where(x => facadeType.IsAssignableFrom(x.PredefinedFamilyDescription.IfaceType))
			.Select(creator);
	}

	internal static IEnumerable<TResult> GetPredefinedFamilies<TFamily, TResult>(this IEnumerable<IFamily> families, Func<IPredefinedFamily, TResult> creator)
	{
		Guard.ThrowIf.Argument.IsNull(families);
		Guard.ThrowIf.Argument.IsNull(creator);

		var facadeType = typeof(TFamily);

		return families
			.OfType<IPredefinedFamily>()
			.Where(x => facadeType.IsAssignableFrom(x.PredefinedFamilyDescription.IfaceType))
			.Select(creator);
	}
}
