/*
 * Item attribute, allowed once per property, that marks it for item serialization and carries an
 * obsolete flag.
 */
using System;
using Galmeria.Reflection;

namespace Galmeria.Studio.Reflection
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ItemPropertySerializableAttribute : ItemAttribute
    {
        public bool Obsolete { get; set; }
    }
}
