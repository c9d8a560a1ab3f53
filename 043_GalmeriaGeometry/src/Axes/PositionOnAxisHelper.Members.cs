namespace Galmeria.Geometry.Axes
{
    public static partial class PositionOnAxisHelper
    {
        /// <summary>
        /// Places the point at <paramref name="offset"/> (measured from the start of the whole segment) on the line
        /// from <paramref name="point1"/> to <paramref name="point2"/>, with Z along the line. <paramref name="currentLength"/>
        /// is the length before this line and grows by it; an offset past the line's end gives false.
        /// </summary>
        internal static bool TryCalculatePositionOnLine(Position3D point1, Position3D point2, Meter offset,
            ref Distance currentLength, out TransformationMatrix transformationMatrix)
        {
            transformationMatrix = TransformationMatrix.Identity;

            var previousLength = currentLength;
            currentLength += point1.DistanceTo(point2);
            if (currentLength.Meter.LessThan(offset, Meter.Epsilon))
            {
                return false;
            }

            var direction = (point2 - point1).Normalize();
            var position = point1 + direction * (offset - previousLength);
            transformationMatrix = ArcHelper.TransformationAlongVector(position, direction);
            return true;
        }
    }
}
