/*
 * Read-only wrapper that gives a FamilyId its own type for family filter ids. The object Equals
 * and both operators route to the typed Equals, and != negates ==.
 */
using Galmeria.ModelsRepository.DataProvider;
using System;

namespace Galmeria.DwgViewLayoutTemplate
{
    public readonly partial struct DwgViewTemplateFamilyFilterId : IEquatable<DwgViewTemplateFamilyFilterId>
    {
        private readonly FamilyId _value;

        public DwgViewTemplateFamilyFilterId(in FamilyId value) => _value = value;

        /// <summary>
        /// Returns the wrapped value unchanged.
        /// </summary>
        public FamilyId FamilyId() => _value;

        public override bool Equals(object? obj) =>
            obj is DwgViewTemplateFamilyFilterId other && Equals(other);
        public static bool operator ==(DwgViewTemplateFamilyFilterId left, DwgViewTemplateFamilyFilterId right) => left.Equals(right);
        public static bool operator !=(DwgViewTemplateFamilyFilterId left, DwgViewTemplateFamilyFilterId right) => !(left == right);
    }
}
