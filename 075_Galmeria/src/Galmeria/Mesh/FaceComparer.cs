/*
 * Compares faces stored as vertex index lists so that any cyclic rotation of the same sequence
 * counts as equal, and hashes them by summing indices so that rotations get the same hash.
 */
namespace Galmeria.Mesh;

internal sealed class FaceComparer : IEqualityComparer<List<int>>
{
	public bool Equals(List<int>? first, List<int>? second)
	{
		if (first == second)
		{
			return true;
		}

		if (first is null)
		{
			return false;
		}

		if (second is null)
		{
			return false;
		}

		if (first.Count != second.Count)
		{
			return false;
		}

		// Tries each starting offset: [1,2,3] matches [2,3,1] at shift 2, but the reversed [3,2,1]
		// never matches. Two distinct empty lists compare unequal because no shift is tried.
		for (var shiftIndex = 0; shiftIndex < first.Count; shiftIndex++)
		{
			if (this.IsIndicesEquals(first, second, shiftIndex))
			{
				return true;
			}
		}

		return false;
	}

	private bool IsIndicesEquals(IReadOnlyList<int> first, IReadOnlyList<int> second, int shift)
	{
		for (var index = 0; index < first.Count; index++)
		{
			var fileIndex = (index + shift) % second.Count;

			if (first[index] != second[fileIndex])
			{
				return false;
			}
		}

		return true;
	}

	public int GetHashCode(List<int> face)
	{
		Guard.ThrowIf.Argument.IsNull(face);

		var hash = 0;

		foreach (var number in face)
		{
			hash += number;
		}

		return hash;
	}
}
