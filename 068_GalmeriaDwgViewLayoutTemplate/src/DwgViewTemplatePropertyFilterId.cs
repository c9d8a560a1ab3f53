/*
 * Read-only wrapper that gives a FamilyId its own type for property filter ids. The object Equals
 * and both operators route to the typed Equals, and != negates ==.
 */
using Galmeria.ModelsRepository.DataProvider;
using System;

namespace Galmeria.DwgViewLayoutTemplate
{
    public readonly partial struct DwgViewTemplatePropertyFilterId : IEquatable<DwgViewTemplatePropertyFilterId>
    {
        private readonly FamilyId _value;

        public DwgViewTemplatePropertyFilterId(in FamilyId value) => _value = value;

        /// <summary>
        /// Returns the wrapped value unchanged.
        /// </summary>
        public FamilyId FamilyId() => _value;

        public override bool Equals(object? obj) =>
            obj is DwgViewTemplatePropertyFilterId other && Equals(other);
        public static bool operator ==(DwgViewTemplatePropertyFilterId left, DwgViewTemplatePropertyFilterId right) => left.Equals(right);
        public static bool operator !=(DwgViewTemplatePropertyFilterId left, DwgViewTemplatePropertyFilterId right) => !(left == right);
    }
}
