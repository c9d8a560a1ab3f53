using System;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    /// <summary>
    /// Calculator for pipe profile area
    /// </summary>
    public static class AreaCalculator
    {
        /// <summary>
        /// Calculate pipe profile area
        /// </summary>
        /// <param name="profileType">Profile type</param>
        /// <param name="width">Horizontal size</param>
        /// <param name="height">Vertical size</param>
        /// <returns>Pipe profile area</returns>
        /// <exception cref="ArgumentOutOfRangeException">Profile type is unknown</exception>
        /// <exception cref="Prisarix.Common.Exceptions.ArgumentIsNullException">
        /// <paramref name="width"/> is null or <paramref name="height"/> is null.
        /// </exception>
        public static Area CalculateArea(PipeProfileType profileType, Length width, Length height)
        {
            Guard.ThrowIf.Argument
                    .IsNull(height)
                    .ThrowIf.Argument
                    .IsNull(width);

            // Any profile type other than Ellipse or Rectangle throws; there is no fallback
            // formula.
            return profileType switch
            {
                PipeProfileType.Ellipse => CalculateEllipseArea(width, height),
                PipeProfileType.Rect => CalculateRectArea(width, height),
                _ => throw new ArgumentOutOfRangeException(nameof(profileType), profileType, null)
            };
        }

        private static Area CalculateRectArea(Length width, Length height) => width * height;

        private static Area CalculateEllipseArea(Length width, Length height)
        {
            // Width and height are full sizes, so halving gives the semi-axes; for 0.4 m by 0.2 m,
            // a = 0.2, b = 0.1 and the area is π·0.02 ≈ 0.0628 m².
            var a = (Meter)width / 2;
            var b = (Meter)height / 2;
            var area = Math.PI * a * b;

            // CreateOrThrow rejects a result that is not a valid Area, so bad sizes surface here
            // rather than as a silent value.
            return Area.CreateOrThrow(area);
        }
    }
}
