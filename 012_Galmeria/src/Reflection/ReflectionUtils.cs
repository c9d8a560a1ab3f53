using System;
using System.ComponentModel;

namespace Galmeria.Reflection
{
    public static class ReflectionUtils
    {
        /// <summary>
        /// The converter registered for the type (for enums EnumTypeConverter, once registered);
        /// null for no type.
        /// </summary>
        public static TypeConverter GetConvertor(Type type)
        {
            return type == null ? null : TypeDescriptor.GetConverter(type);
        }
    }
}
