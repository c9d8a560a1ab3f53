/*
 * Computes a pipe profile's perimeter: the public method null-checks both sizes, then dispatches
 * on profile type to a rectangle or ellipse helper. Any other profile type throws
 * ArgumentOutOfRangeException. The ellipse uses a closed-form approximation over the semi-axes,
 * not an exact integral. Both helpers convert their numeric result back into a Length through
 * Length.CreateOrThrow.
 */
using System;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    /// <summary>
    /// Calculator for pipe profile perimeter
    /// </summary>
    public static class PerimeterCalculator
    {
        /// <summary>
        /// Calculate pipe profile perimeter
        /// </summary>
        /// <param name="profileType">Profile type</param>
        /// <param name="width">Horizontal size</param>
        /// <param name="height">Vertical size</param>
        /// <returns>Pipe profile perimeter</returns>
        /// <exception cref="ArgumentOutOfRangeException">Profile type is unknown</exception>
        /// <exception cref="Prisarix.Common.Exceptions.ArgumentIsNullException">
        /// <paramref name="width"/> is null or <paramref name="height"/> is null.
        /// </exception>
        public static Length CalculatePerimeter(PipeProfileType profileType, Galmeria.Common.ValueObjects.Common.Length width, Galmeria.Common.ValueObjects.Common.Length height)
        {
            // Height is checked before width, so when both are null the reported argument is
            // height.
            Guard.ThrowIf.Argument
                .IsNull(height)
                .ThrowIf.Argument
                .IsNull(width);

            return profileType switch
            {
                PipeProfileType.Ellipse => CalculateEllipsePerimeter(width, height),
                PipeProfileType.Rect => CalculateRectPerimeter(width, height),
                _ => throw new ArgumentOutOfRangeException(nameof(profileType), profileType, null)
            };
        }

        private static Length CalculateRectPerimeter(Galmeria.Common.ValueObjects.Common.Length width, Galmeria.Common.ValueObjects.Common.Length height)
        {
            // Twice the sum of the sides: width 3 and height 2 give (3+2)·2 = 10.
            return Length.CreateOrThrow((width + height) * 2d);
        }

        /// <summary>
        /// Worked numbers: a=b=1 gives 4·(π+0)/2 = 2π, the circle circumference. a=2, b=1 gives
        /// 4·(2π+1)/3 ≈ 9.71.
        /// </summary>
        private static Length CalculateEllipsePerimeter(Galmeria.Common.ValueObjects.Common.Length width, Galmeria.Common.ValueObjects.Common.Length height)
        {
            // L = 4 * (π*a*b + (a-b)²) / (a+b)
            var innerRadius = (Meter)width / 2;
            // Despite its name, innerRadius is half the width and outerRadius is half the height;
            // the formula is symmetric, so swapping them does not change the result.
            var outerRadius = (Meter)height / 2;
            var radiusDifference = innerRadius - outerRadius;
            var acceleratedLowerRowOfFraction = innerRadius + outerRadius;
            var acceleratedTopRowOfFraction = Math.PI * innerRadius * outerRadius + radiusDifference * radiusDifference;
            // Numerator πab+(a−b)² over denominator a+b; the factor 4 is applied when the Length
            // is created.
            var resultPerimeter = acceleratedTopRowOfFraction / acceleratedLowerRowOfFraction;
            return Length.CreateOrThrow(4 * resultPerimeter);
        }
    }
}
