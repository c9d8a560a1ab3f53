/*
 * Immutable named filter that holds an ordered list of family filters; the graphical layout
 * matcher lists these filters in its OrderedInstanceFilters. Equals compares the optional Id, the
 * name ordinally and the list with SequenceEqual, and GetHashCode combines the same three values.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.DwgViewLayoutTemplate
{
    public sealed class DwgViewTemplateInstanceFilter : IEquatable<DwgViewTemplateInstanceFilter>
    {
        public DwgViewTemplateInstanceFilter(DwgViewTemplateInstanceFilterId? id, string name, ConstantList<DwgViewTemplateFamilyFilter> orderedFamilyFilters)
        {
            // A default, uninitialised list struct or a null name throws. A null Id is accepted.
            ThrowIf.Argument.IsStructNotInitialized(orderedFamilyFilters.IsValid, nameof(orderedFamilyFilters));
            ThrowIf.Argument.IsNull(name, nameof(name));

            Id = id;
            Name = name;
            OrderedFamilyFilters = orderedFamilyFilters;
        }

        public DwgViewTemplateInstanceFilterId? Id { get; }
        public string Name { get; }
        public ConstantList<DwgViewTemplateFamilyFilter> OrderedFamilyFilters { get; }

        public bool Equals(DwgViewTemplateInstanceFilter? other)
        {
            if (Object.ReferenceEquals(other, null))
                return false;

            if (Object.ReferenceEquals(this, other))
                return true;

            return Id.Equals(other.Id) &&
                Name.Equals(other.Name, StringComparison.Ordinal) &&
                OrderedFamilyFilters.SequenceEqual(other.OrderedFamilyFilters);
        }

        /// <summary>
        /// The reference check returns true for the same instance before the type test. A null or
        /// another type yields false.
        /// </summary>
        public override bool Equals(object? obj) =>
            Object.ReferenceEquals(this, obj) || (obj is DwgViewTemplateInstanceFilter other) && Equals(other);

        public override int GetHashCode() =>
            HashCode.Combine(Id, Name, ConstantListUtils.GetHashCode(OrderedFamilyFilters));
    }
}
