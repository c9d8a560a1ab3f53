/*
 * Equality and hash both defer to the wrapped _value, so equal values give equal ids and hashes.
 */
namespace Galmeria.DwgViewLayoutTemplate
{
    public readonly partial struct DwgViewTemplateInstanceFilterId
    {
        public bool Equals(DwgViewTemplateInstanceFilterId other) => _value.Equals(other._value);

        public override int GetHashCode() => _value.GetHashCode();
    }
}
