using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Common.InternationalSystemOfUnits.Access;


namespace Galmeria.Common.ValueObjects.Formulas
{
    public static class SideHelper
    {
        /// <summary>
        /// Built once per process and shared by every call, so it is never rebuilt per call.
        /// </summary>
        private static readonly Meter OneMeter = ValueObjectsAccess.Meter.FromMeter(1.0);

        /// <summary>
        /// True when <paramref name="point1"/> and <paramref name="point2"/> lie on the same side of the
        /// line through <paramref name="linePoint1"/> and <paramref name="linePoint2"/>; a point on the line counts as on both sides.
        /// </summary>
        [Pure]
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool SameSide(in Position3D point1, in Position3D point2, in Position3D linePoint1, in Position3D linePoint2)
        {
            Vector3 line = (linePoint2 - linePoint1) / OneMeter;
            Vector3 first = line.CrossProduct((point1 - linePoint1) / OneMeter);
            Vector3 second = line.CrossProduct((point2 - linePoint1) / OneMeter);

            return first.DotProduct(second) >= 0;
        }
    }
}
