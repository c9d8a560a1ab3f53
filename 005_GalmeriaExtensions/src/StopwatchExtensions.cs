/*
 * Times an action as the change in whole elapsed milliseconds. It neither starts nor stops the
 * timer, so a stopped timer always reports 0.
 */
using System.Diagnostics;
using Guard;
using JetBrains.Annotations;

namespace Galmeria.Extensions;

[PublicAPI]
public static class StopwatchExtensions
{
	public static long Measure(this Stopwatch timer, Action target)
	{
		ThrowIf.Argument.IsNull(timer, nameof(timer));
		ThrowIf.Argument.IsNull(target, nameof(target));
		
		var start = timer.ElapsedMilliseconds;
		
		target();
		
		return timer.ElapsedMilliseconds - start;
	}
}
