/*
 * Equality and the hash both defer to the wrapped _value, so two ids match exactly when their
 * values match.
 */
namespace Galmeria.DwgViewLayoutTemplate
{
    public readonly partial struct DwgViewTemplateGraphicalLayoutMatcherId
    {
        public bool Equals(DwgViewTemplateGraphicalLayoutMatcherId other) => _value.Equals(other._value);

        public override int GetHashCode() => _value.GetHashCode();
    }
}
