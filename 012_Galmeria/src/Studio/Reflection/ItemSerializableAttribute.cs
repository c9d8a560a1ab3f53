using System;
using Galmeria.Reflection;

namespace Galmeria.Studio.Reflection
{
    /// <summary>
    /// Marks a class whose items ItemSerializer can save and load. Name is the XML element name
    /// (the type name when empty); only properties marked ItemPropertySerializable are written.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ItemSerializableAttribute : ItemAttribute
    {
    }
}
