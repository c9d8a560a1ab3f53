/*
 * Sets up a reflection rule that registers each public static field marked with EnumValueAttribute
 * in the EnumManager of the type that declares it. Build only configures the rule;
 * FieldReflectAction runs later, when the reflector reports a matching field.
 */
using System;
using Galmeria.Reflection;
using System.Reflection;

namespace Galmeria.Studio.Reflection
{
    public static class EnumReflector
    {
        public static void Build(IReflector reflector)
        {
            IAssemblyReflection assembly = reflector.AddAssemblyReflection();

            ITypeReflection type = assembly.AddTypeReflection();

            IFieldReflection field = type.AddFieldReflection();
            field.AttributeType = typeof(EnumValueAttribute);
            field.ReflectAction += new EventHandler<ReflectionEventArgs<FieldInfo>>(FieldReflectAction);
            field.Binding = BindingFlags.Static | BindingFlags.Public;
        }

        static void FieldReflectAction(object sender, ReflectionEventArgs<FieldInfo> e)
        {
            // ReflectedType selects the enum type whose manager receives the value.
            EnumManager manager = EnumManager.GetEnumManager(e.ReflectionInfo.ReflectedType);

            // Passing null works because only static fields are bound.
            object value = e.ReflectionInfo.GetValue(null);

            EnumManager.EnumItem item = manager.GetEnumItem(value);

            // Values already registered are skipped, so repeated reflection passes add no
            // duplicates.
            if (item == null)
            {
                EnumValueAttribute attribute = (EnumValueAttribute)e.Attribute;

                // The cast requires the field's value to be an Enum, and Title becomes the item's
                // display text.
                manager.Values.Add(new EnumManager.EnumItem((Enum)value, attribute.Title));
            }
        }
    }
}
