namespace Galmeria.Data
{
    /// <summary>
    /// How a serialized property is stored: one value, a group of values or a whole database
    /// object.
    /// </summary>
    public enum DbSerializablePropertyType
    { 
        Primitive,
        PrimitiveGroup,
        DbObject
    }
}
