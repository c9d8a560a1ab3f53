/*
 * Step interpolation that returns the value at the last key not above the argument. It clamps to
 * the first value below the key range and to the last value above it. Example: keys 0,10,20 at arg
 * 5 give values[0].
 */
using System;

namespace Galmeria.Studio.Interpolation
{
    internal class InterpolatorStepMin : Interpolator
    {
        public override double CalcValue(double arg)
        {
            var keys = GetArgs();
            var values = GetValues();
            var index = Array.BinarySearch(keys, arg);
            if (index < 0)
            {
                // ~index - 1 is the key just below arg; it is -1 when arg precedes every key.
                index = ~index - 1;
            }

            if (index < 0)
            {
                return values[0];
            }

            var maxIndex = keys.Length - 1;
            if (index > maxIndex )
            {
                return values[maxIndex];
            }

            return values[index];
        }
    }
}
