/*
 * Base for one-dimensional interpolators. It keeps the argument and value arrays by reference and
 * sorts them together by argument. Initialize reorders the caller's arrays in place, and
 * Array.Sort requires values to be at least as long as args.
 */
using System;

namespace Galmeria.Studio.Interpolation
{
    public abstract class Interpolator
    {
        private double[] _args;
        private double[] _values;

        public abstract double CalcValue(double arg);

        public double[] GetArgs() => _args;
        public double[] GetValues() => _values;

        public virtual void Initialize(double[] args, double[] values)
        {
            _args = args;
            _values = values;

            Array.Sort(_args, _values);
        }
    }
}
