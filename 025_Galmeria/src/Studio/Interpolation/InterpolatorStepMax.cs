/*
 * Step interpolation that returns the value at the first key not below the argument, or the last
 * value past the end. Example: keys 0,10,20 at arg 5 give values[1].
 */
using System;

namespace Galmeria.Studio.Interpolation
{
    internal class InterpolatorStepMax : Interpolator
    {
        public override double CalcValue(double arg)
        {
            var keys = GetArgs();
            var values = GetValues();
            var index = Array.BinarySearch(keys, arg);
            if (index < 0)
            {
                index = ~index;
            }

            if (index > keys.Length - 1)
            {
                return values[keys.Length - 1];
            }

            return values[index];
        }
    }
}
