/*
 * Piecewise linear interpolation between the two keys around the argument, holding the end values
 * outside the key range. Example: keys 0,10 and values 0,100 at arg 2.5 give 0 + 100*2.5/10 = 25.
 */
using System;

namespace Galmeria.Studio.Interpolation
{
    internal class InterpolatorLinear : Interpolator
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

            if (index == 0)
            {
                return values[0];
            }

            var maxIndex = keys.Length - 1;
            if (index > maxIndex)
            {
                return values[maxIndex];
            }

            return values[index - 1] + ((values[index] - values[index - 1]) * (arg - keys[index - 1])) / (keys[index] - keys[index - 1]);
        }
    }
}
