/*
 * Natural cubic spline through the stored points. Initialize sorts the points, and CalcSpline
 * fills _h with the gaps between neighbouring arguments. CalcSpline then solves a tridiagonal
 * system for _a, the second derivatives at the points, leaving both ends at zero. CalcValue finds
 * the interval holding the argument and evaluates the cubic from _a and the values at the
 * interval's two ends. Arguments outside the key range return the nearest end value.
 */
using System;

namespace Galmeria.Studio.Interpolation
{
    internal class InterpolatorCubicSpline : Interpolator
    {
        /// <summary>
        /// Second derivative at each point; indices 0 and count-1 are never assigned and stay 0.
        /// </summary>
        private double[] _a;
        /// <summary>
        /// _h[i] holds args[i] - args[i-1]; _h[0] stays 0.
        /// </summary>
        private double[] _h;

        public override void Initialize(double[] args, double[] values)
        {
            base.Initialize(args, values);
            var count = args.Length;
            _a = new double[count];
            _h = new double[count];
            CalcSpline();
        }

        public override double CalcValue(double arg)
        {
            var keys = GetArgs();
            var values = GetValues();
            var index = Array.BinarySearch(keys, arg);
            if (index < 0)
            {
                // When arg is not found, ~index is the first key greater than arg, which is the
                // right end of its interval.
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

            var valuePrev = arg - keys[index - 1];
            var valueNext = keys[index] - arg;
            // With p = arg - x[i-1], q = x[i] - arg and h = p + q, this is the standard spline
            // form. Example: keys 0,1,2 and values 0,1,0 give _a[1] = -3. At arg 0.5 the first
            // term is 0 and the second is (3/6*1.5*0.5 + 1)*0.5 = 0.6875.
            return (((-_a[index - 1] / 6) * (valueNext + _h[index]) * valuePrev + values[index - 1]) * valueNext +
                    ((-_a[index] / 6) * (valuePrev + _h[index]) * valueNext + values[index]) * valuePrev) / _h[index];
        }

        private void CalcSpline()
        {
            var keys = GetArgs();
            var values = GetValues();
            var count = keys.Length;
            var deltaArg = new double[count];
            for (var index = 0; index < count - 1; index++)
            {
                deltaArg[index + 1] = keys[index + 1] - keys[index];
                _h[index + 1] = deltaArg[index + 1];
            }

            // Only rows 1 to count-2 of the system are filled; entry 0 stays empty.
            var sub = new double[count - 1];
            var sup = new double[count - 1];
            var dia = new double[count - 1];
            for (var index = 1; index <= count - 2; index++)
            {
                // In the example, dia[1] = (1+1)/3 = 2/3.
                dia[index] = (deltaArg[index] + deltaArg[index + 1]) / 3.0;
                sup[index] = deltaArg[index + 1] / 6.0;
                sub[index] = deltaArg[index] / 6.0;
                // The right-hand side is the change in slope at point index; in the example it is
                // (0-1)/1 - (1-0)/1 = -2.
                _a[index] = (values[index + 1] - values[index]) / _h[index + 1] - (values[index] - values[index - 1]) / _h[index];
            }
            SolveMatrix(sub, dia, sup);
        }

        /// <summary>
        /// Thomas algorithm: forward elimination, then back substitution, overwriting _a in place.
        /// In the example only row 1 exists, so _a[1] = -2 / (2/3) = -3.
        /// </summary>
        private void SolveMatrix(double[] sub, double[] dia, double[] sup)
        {
            // The last row is two less than the point count, so with fewer than three points no
            // row is solved.
            var count = sub.Length - 1;
            for (var index = 2; index <= count; index++)
            {
                sub[index] = sub[index] / dia[index - 1];
                dia[index] = dia[index] - sub[index] * sup[index - 1];
                _a[index] = _a[index] - sub[index] * _a[index - 1];
            }
            if (count > 0)
            {
                _a[count] = _a[count] / dia[count];
            }
            for (int index = count - 1; index >= 1; index--)
            {
                _a[index] = (_a[index] - sup[index] * _a[index + 1]) / dia[index];
            }
        }
    }
}
