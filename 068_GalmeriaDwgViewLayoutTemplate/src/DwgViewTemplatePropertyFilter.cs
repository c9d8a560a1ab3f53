/*
 * Immutable filter that names a data value field, a format string and an ordered list of
 * conditions, and exposes a shared Empty instance. Every field is set once in the constructor, so
 * the hash is computed there and cached in _hash, and GetHashCode returns it without walking the
 * condition list. Equals still compares all four values on each call.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.DwgViewLayoutTemplate
{
    [ProvidesEmptyViaField(nameof(Empty))]
    public sealed class DwgViewTemplatePropertyFilter :
        IEquatable<DwgViewTemplatePropertyFilter>, IFilterExpression<DwgViewTemplatePropertyFilterCondition>
    {
        private readonly int _hash;

        /// <summary>
        /// Built from the default (null) id and the Empty value of each other part. The
        /// ProvidesEmptyViaField attribute above names this field.
        /// </summary>
        public static readonly DwgViewTemplatePropertyFilter Empty = new DwgViewTemplatePropertyFilter(default, DataValueFieldId.Empty, string.Empty, ConstantList<DwgViewTemplatePropertyFilterCondition>.Empty);

        public DwgViewTemplatePropertyFilter(DwgViewTemplatePropertyFilterId? id, DataValueFieldId propertyId, string formatString, ConstantList<DwgViewTemplatePropertyFilterCondition> conditions)
        {
            // A null property id or format string, or a default, uninitialised conditions list,
            // throws. A null Id is accepted.
            ThrowIf.Argument.IsNull(propertyId, nameof(propertyId));
            ThrowIf.Argument.IsNull(formatString, nameof(formatString));
            ThrowIf.Argument.IsStructNotInitialized(conditions.IsValid, nameof(conditions));

            FormatString = formatString;
            Conditions = conditions;
            PropertyId = propertyId;
            Id = id;

            // The hash comes from the constructor arguments, which are exactly the stored property
            // values, so it matches a fresh HashCode.Combine over the properties.
            _hash = GetHashCode(id, propertyId, formatString, conditions);
        }

        public DwgViewTemplatePropertyFilterId? Id { get; }
        public DataValueFieldId PropertyId { get; }
        public string FormatString { get; }
        public ConstantList<DwgViewTemplatePropertyFilterCondition> Conditions { get; }

        public bool Equals(DwgViewTemplatePropertyFilter? other)
        {
            if (Object.ReferenceEquals(other, null))
                return false;

            if (Object.ReferenceEquals(this, other))
                return true;

            return Id.Equals(other.Id) &&
                PropertyId.Equals(other.PropertyId) &&
                FormatString.Equals(other.FormatString, StringComparison.Ordinal) &&
                Conditions.SequenceEqual(other.Conditions);
        }

        public override bool Equals(object? obj) =>
            Object.ReferenceEquals(this, obj) || (obj is DwgViewTemplatePropertyFilter other) && Equals(other);

        public override int GetHashCode() => _hash;

        private static int GetHashCode(DwgViewTemplatePropertyFilterId? id, DataValueFieldId propertyId, string expression, ConstantList<DwgViewTemplatePropertyFilterCondition> conditions) =>
            HashCode.Combine(id, propertyId, expression, ConstantListUtils.GetHashCode(conditions));
    }
}
