/*
 * Immutable matcher that ties a graphical layout to an ordered list of instance filters; the
 * layout is given by an optional instance id, a name and a GraphicalLayoutKind. Equals compares
 * all five values, the name ordinally and the list with SequenceEqual, and GetHashCode combines
 * the same five values.
 */
using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.DwgViewLayoutTemplate
{
    public sealed class DwgViewTemplateGraphicalLayoutMatcher : IEquatable<DwgViewTemplateGraphicalLayoutMatcher>
    {
        public DwgViewTemplateGraphicalLayoutMatcher(DwgViewTemplateGraphicalLayoutMatcherId? id, ProductInstanceId? graphicalLayoutInstanceId, string graphicalLayoutInstanceName, GraphicalLayoutKind graphicalLayoutKind, ConstantList<DwgViewTemplateInstanceFilter> orderedInstanceFilters)
        {
            // A default, uninitialised list struct or a null name throws. Both ids may be null,
            // and the kind is not checked.
            ThrowIf.Argument.IsStructNotInitialized(orderedInstanceFilters.IsValid, nameof(orderedInstanceFilters));
            ThrowIf.Argument.IsNull(graphicalLayoutInstanceName, nameof(graphicalLayoutInstanceName));

            Id = id;
            GraphicalLayoutInstanceId = graphicalLayoutInstanceId;
            GraphicalLayoutInstanceName = graphicalLayoutInstanceName;
            GraphicalLayoutKind = graphicalLayoutKind;
            OrderedInstanceFilters = orderedInstanceFilters;
        }

        public DwgViewTemplateGraphicalLayoutMatcherId? Id { get; }
        public ProductInstanceId? GraphicalLayoutInstanceId { get; }
        public string GraphicalLayoutInstanceName { get; }
        public GraphicalLayoutKind GraphicalLayoutKind { get; }
        public ConstantList<DwgViewTemplateInstanceFilter> OrderedInstanceFilters { get; }

        public bool Equals(DwgViewTemplateGraphicalLayoutMatcher? other)
        {
            if (Object.ReferenceEquals(other, null))
                return false;

            if (Object.ReferenceEquals(this, other))
                return true;

            // Ordinal comparison makes the name match case-sensitive and culture-independent, so
            // "Plan" and "plan" give unequal matchers.
            return Id.Equals(other.Id) &&
                GraphicalLayoutInstanceId.Equals(other.GraphicalLayoutInstanceId) &&
                GraphicalLayoutInstanceName.Equals(other.GraphicalLayoutInstanceName, StringComparison.Ordinal) &&
                GraphicalLayoutKind == other.GraphicalLayoutKind &&
                OrderedInstanceFilters.SequenceEqual(other.OrderedInstanceFilters);
        }

        /// <summary>
        /// The reference check first short-cuts comparing an instance with itself. A null obj fails
        /// the type pattern and yields false.
        /// </summary>
        public override bool Equals(object? obj) =>
            Object.ReferenceEquals(this, obj) || (obj is DwgViewTemplateGraphicalLayoutMatcher other) && Equals(other);

        public override int GetHashCode() =>
            HashCode.Combine(Id, GraphicalLayoutInstanceId, GraphicalLayoutInstanceName, GraphicalLayoutKind, ConstantListUtils.GetHashCode(OrderedInstanceFilters));
    }
}
