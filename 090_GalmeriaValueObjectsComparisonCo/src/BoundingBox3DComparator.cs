/*
 * Compares 3D bounding boxes for equality only. Two boxes match when their Min corners and their
 * Max corners each agree within Meter.Epsilon.
 */
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class
        BoundingBox3DComparator : ValueObjectComparatorBase<BoundingBox3D>
    {
        public override ConstantList<ComparisonOperator> SupportedOperators { get; } =
            SupportedOperatorsProvider.GetSupportedOperators(ComparisonOperatorsGroup.Equatable);

        /// <summary>
        /// Both corners must match, and &amp;&amp; skips the Max check once Min differs.
        /// </summary>
        protected override bool EqualsTo(BoundingBox3D left, BoundingBox3D right) =>
            left.Min.Equals(in right.Min, Meter.Epsilon) &&
            left.Max.Equals(in right.Max, Meter.Epsilon);
    }
}
