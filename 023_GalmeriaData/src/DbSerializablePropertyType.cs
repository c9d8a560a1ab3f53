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
        DbObject,
        /// <summary>A list of values, read back like a primitive.</summary>
        ListObject,
        /// <summary>Copied as it is when a kit is exported.</summary>
        Direct,
        /// <summary>A value that links to rows of another table (Table, Field and Filter members beside it).</summary>
        Linked,
        /// <summary>A reference to a database object, exported with it.</summary>
        Ref,
        /// <summary>A reference to a database object that ties the kit to it.</summary>
        LinkObject
    }
}
