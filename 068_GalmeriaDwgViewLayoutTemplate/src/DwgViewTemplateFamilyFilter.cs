/*
 * Immutable filter node that pairs a family facade id and a condition with an ordered list of
 * property filters, with equality and hashing over those four values. Unlike the sibling types,
 * which compare their lists with SequenceEqual, this one compares OrderedPropertyFilters with
 * SequenceContainsSameElements.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.DwgViewLayoutTemplate
{
    public sealed class DwgViewTemplateFamilyFilter : IEquatable<DwgViewTemplateFamilyFilter>
    {
        public DwgViewTemplateFamilyFilter(DwgViewTemplateFamilyFilterId? id, FamilyFacadeId filteredByFacadeId, FilterByFamilyCondition condition, ConstantList<DwgViewTemplatePropertyFilter> orderedPropertyFilters)
        {
            // IsValid is false for a default ConstantList struct, so an uninitialised list throws
            // here. A null Id is allowed, and Condition is not checked.
            ThrowIf.Argument.IsStructNotInitialized(orderedPropertyFilters.IsValid, nameof(orderedPropertyFilters));
            ThrowIf.Argument.IsNull(filteredByFacadeId, nameof(filteredByFacadeId));

            Id = id;
            FilteredByFacadeId = filteredByFacadeId;
            Condition = condition;
            OrderedPropertyFilters = orderedPropertyFilters;
        }

        public DwgViewTemplateFamilyFilterId? Id { get; }
        public FamilyFacadeId FilteredByFacadeId { get; }
        public FilterByFamilyCondition Condition { get; }
        public ConstantList<DwgViewTemplatePropertyFilter> OrderedPropertyFilters { get; }

        public bool Equals(DwgViewTemplateFamilyFilter? other)
        {
            if (Object.ReferenceEquals(other, null))
                return false;

            if (Object.ReferenceEquals(this, other))
                return true;

            // Nullable Equals treats two null ids as equal, so two filters without an Id match
            // when the other three parts do.
            return Id.Equals(other.Id) &&
                FilteredByFacadeId.Equals(other.FilteredByFacadeId) &&
                Condition == other.Condition &&
                OrderedPropertyFilters.SequenceContainsSameElements(other.OrderedPropertyFilters);
        }

        public override bool Equals(object? obj) =>
            Object.ReferenceEquals(this, obj) || (obj is DwgViewTemplateFamilyFilter other) && Equals(other);

        public override int GetHashCode() =>
            HashCode.Combine(Id, FilteredByFacadeId, Condition, ConstantListUtils.GetHashCode(OrderedPropertyFilters));
    }
}
