using System;

namespace Galmeria.Data
{
    /// <summary>
    /// Marker attribute with no members, allowed once per property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class NotEditableIdAttribute : Attribute
    {
    }
}
