/*
 * Equality and hash both defer to the wrapped _value, so equal values give equal ids and hashes.
 */
namespace Galmeria.DwgViewLayoutTemplate
{
    public readonly partial struct DwgViewTemplatePropertyFilterId
    {
        public bool Equals(DwgViewTemplatePropertyFilterId other) => _value.Equals(other._value);

        public override int GetHashCode() => _value.GetHashCode();
    }
}
