/*
 * Keeps a kinematic viscosity in square metres per second. The constructor throws
 * ArgumentException for any value the PositiveOrZero extension rejects. Instances come from
 * FromM2PerS, can be compared within a tolerance, and are read back as SquareMeterPerSecond.
 */
using System;
using Guard;
using Galmeria.Extensions;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Piping
{
    [PublicAPI]
    public sealed class KinematicalViscosity : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// значение кинематической вязкости
        /// </summary>
        private readonly double _valueM2OnSecond;

        /// <summary>
        /// The constructor is private, so every instance made through FromM2PerS passes the check.
        /// </summary>
        private KinematicalViscosity(double valueM2OnSecond)
        {
            if (!valueM2OnSecond.PositiveOrZero())
                throw new ArgumentException("Kinematical viscosity value must be positive");

            _valueM2OnSecond = valueM2OnSecond;
        }
        
        public static KinematicalViscosity FromM2PerS(double valueM2PerSecond) =>
            new KinematicalViscosity(valueM2PerSecond);

        /// <inheritdoc />
        protected internal override double ValueInSI => _valueM2OnSecond;

        public SquareMeterPerSecond GetValueInM2PerS() =>
            new SquareMeterPerSecond(_valueM2OnSecond);

        /// <summary>
        /// Uses an inclusive tolerance: 1.0e-6 and 1.2e-6 m²/s with epsilon 0.5e-6 differ by
        /// 0.2e-6, so the result is true.
        /// </summary>
        public bool Equals(KinematicalViscosity kinematicalViscosity, KinematicalViscosity epsilon)
        {
            Guard.ThrowIf.Argument.IsNull(epsilon);
            Guard.ThrowIf.Argument.IsNull(kinematicalViscosity);
            return Math.Abs(ValueInSI - kinematicalViscosity.ValueInSI) <= epsilon.ValueInSI;
        }
    }
}
