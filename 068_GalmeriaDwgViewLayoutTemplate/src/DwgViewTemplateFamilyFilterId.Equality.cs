/*
 * Equality and hash both defer to the wrapped _value, so two ids are equal exactly when their
 * values are.
 */
namespace Galmeria.DwgViewLayoutTemplate
{
    public readonly partial struct DwgViewTemplateFamilyFilterId
    {
        public bool Equals(DwgViewTemplateFamilyFilterId other) => _value.Equals(other._value);

        public override int GetHashCode() => _value.GetHashCode();
    }
}
