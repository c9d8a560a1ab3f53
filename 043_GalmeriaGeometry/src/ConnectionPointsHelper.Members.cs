using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Geometry
{
    public static partial class ConnectionPointsHelper
    {
        /// <summary>
        /// Whether the two points sit on one axis: their Z axes are parallel and the line between their origins (if
        /// they do not coincide) runs along it.
        /// </summary>
        private static bool ArePointsAligned(TransformationMatrix firstConnectionTransformation,
                                             TransformationMatrix secondConnectionTransformation)
        {
            var firstZAxis = firstConnectionTransformation.ZAxis();
            if (!firstZAxis.IsParallel(secondConnectionTransformation.ZAxis(), EpsilonForVector3))
            {
                return false;
            }

            var between = (secondConnectionTransformation.Translation - firstConnectionTransformation.Translation).ToVector3();
            return between.IsZero(EpsilonForVector3) || between.IsParallel(firstZAxis, EpsilonForVector3);
        }
    }
}
