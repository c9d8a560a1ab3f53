/*
 * Scales NextDouble's [0,1) output onto [from, to), so with from 2 and to 5 a draw of 0.5 maps to
 * 3.5.
 */
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

public static class RandomExtensions
{
	public static double NextDouble(this Random random, double from, double to)
	{
		ThrowIf.Argument.IsNull(random, nameof(random));
		return random.NextDouble() * (to - from) + from;
	}
}
