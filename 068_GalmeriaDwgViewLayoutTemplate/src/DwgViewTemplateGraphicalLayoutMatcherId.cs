/*
 * Read-only wrapper that gives a FamilyId its own type for graphical layout matcher ids. The
 * object Equals and both operators route to the typed Equals, and != negates ==.
 */
using Galmeria.ModelsRepository.DataProvider;
using System;

namespace Galmeria.DwgViewLayoutTemplate
{
    public readonly partial struct DwgViewTemplateGraphicalLayoutMatcherId : IEquatable<DwgViewTemplateGraphicalLayoutMatcherId>
    {
        private readonly FamilyId _value;

        public DwgViewTemplateGraphicalLayoutMatcherId(in FamilyId value) => _value = value;

        /// <summary>
        /// Returns the wrapped FamilyId unchanged.
        /// </summary>
        public FamilyId FamilyId() => _value;

        /// <summary>
        /// A null or boxed value of another type gives false.
        /// </summary>
        public override bool Equals(object? obj) =>
            obj is DwgViewTemplateGraphicalLayoutMatcherId other && Equals(other);
        public static bool operator ==(DwgViewTemplateGraphicalLayoutMatcherId left, DwgViewTemplateGraphicalLayoutMatcherId right) => left.Equals(right);
        public static bool operator !=(DwgViewTemplateGraphicalLayoutMatcherId left, DwgViewTemplateGraphicalLayoutMatcherId right) => !(left == right);
    }
}
