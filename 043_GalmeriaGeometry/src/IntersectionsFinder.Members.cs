using Galmeria.Common.InternationalSystemOfUnits.Access;

namespace Galmeria.Geometry
{
    /// <summary>
    /// The profile lies in the XY plane, centred on the origin: its height runs along X and its width along Y, as in
    /// <see cref="Axes.TraceParameters"/>. Only X and Y of the line count, and the result t is the smallest t ≥ 0 with
    /// lineOrigin + t·lineDirection on the outline.
    /// </summary>
    public static partial class IntersectionsFinder
    {
        private static bool TryFindLineParametrizationToFirstEllipseIntersectionOnPlane(Length height, Length width,
            in Position3D lineOrigin, in SpaceVector lineDirection, out double result)
        {
            var (a, b, ox, oy, dx, dy) = ToPlaneValues(height, width, lineOrigin, lineDirection);

            // (ox + t·dx)²/a² + (oy + t·dy)²/b² = 1
            var A = dx * dx / (a * a) + dy * dy / (b * b);
            var B = 2 * (ox * dx / (a * a) + oy * dy / (b * b));
            var C = ox * ox / (a * a) + oy * oy / (b * b) - 1;

            if (TrySolveQuadraticEquation(A, B, C, out var root1, out var root2) && root2 >= 0)
            {
                result = root1 >= 0 ? root1 : root2;
                return true;
            }

            result = 0;
            return false;
        }

        private static bool TryFindLineParametrizationToFirstRectangleIntersectionOnPlane(Length height, Length width,
            in Position3D lineOrigin, in SpaceVector lineDirection, out double result)
        {
            var (a, b, ox, oy, dx, dy) = ToPlaneValues(height, width, lineOrigin, lineDirection);
            var found = false;
            result = double.MaxValue;

            // Each side is tried: the sides x = ±a hold |y| ≤ b, the sides y = ±b hold |x| ≤ a.
            foreach (var side in new[] { a, -a })
            {
                if (dx != 0 && TryTakeNearer((side - ox) / dx, oy, dy, b, ref result))
                {
                    found = true;
                }
            }

            foreach (var side in new[] { b, -b })
            {
                if (dy != 0 && TryTakeNearer((side - oy) / dy, ox, dx, a, ref result))
                {
                    found = true;
                }
            }

            if (!found)
            {
                result = 0;
            }

            return found;
        }

        private static bool TryTakeNearer(double t, double origin, double direction, double halfSize, ref double nearest)
        {
            var epsilon = ValueObjectsAccess.Meter.ValueInMeter(Meter.Epsilon);
            if (t < 0 || t >= nearest || Math.Abs(origin + t * direction) > halfSize + epsilon)
            {
                return false;
            }

            nearest = t;
            return true;
        }

        private static (double A, double B, double Ox, double Oy, double Dx, double Dy) ToPlaneValues(Length height, Length width,
            in Position3D lineOrigin, in SpaceVector lineDirection)
        {
            return (ValueObjectsAccess.Meter.ValueInMeter(height.Meter) / 2,
                ValueObjectsAccess.Meter.ValueInMeter(width.Meter) / 2,
                ValueObjectsAccess.Meter.ValueInMeter(lineOrigin.X),
                ValueObjectsAccess.Meter.ValueInMeter(lineOrigin.Y),
                ValueObjectsAccess.Meter.ValueInMeter(lineDirection.X),
                ValueObjectsAccess.Meter.ValueInMeter(lineDirection.Y));
        }
    }
}
