namespace Galmeria.Design
{
    /// <summary>
    /// A value list whose choices are suggestions: the drop-down offers them, and any other value
    /// of T may be typed (the rated illuminances of a room).
    /// </summary>
    public class ValueListConverterNonExclusive<T> : ValueListConverter<T>
    {
        public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
