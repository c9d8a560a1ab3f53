/*
 * Registers with a reflector an assembly filter on ItemAssemblySerializableAttrubute and a type
 * filter on ItemSerializableAttribute, then handles each type the reflector reports. For a type
 * that carries that attribute directly, the handler builds a SerializableItemType from the
 * attribute's resource-extracted strings, the type itself and its marked properties. It then adds
 * the result to SerializableItemTypeCache.
 */
using System;
using System.Collections.Generic;
using Galmeria.Reflection;
using System.Reflection;
using Galmeria.Studio.Tree;

namespace Galmeria.Studio.Reflection
{
    public class ItemReflectorBuilder
    {
        public static void Build(IReflector reflector)
        {
            IAssemblyReflection assembly = reflector.AddAssemblyReflection();
            assembly.AttributeType = typeof(ItemAssemblySerializableAttrubute);
            ITypeReflection type = assembly.AddTypeReflection();
            type.AttributeType = typeof(ItemSerializableAttribute);
            type.ReflectAction += new EventHandler<ReflectionEventArgs<Type>>(TypeReflectionReflectAction);
        }

        private static void TypeReflectionReflectAction(object sender, ReflectionEventArgs<Type> e)
        {
            Type type = e.ReflectionInfo;
            // Inherit is false, so only attributes declared on the type itself count; when several
            // are present, only the first is used.
            ItemSerializableAttribute[] atts = (ItemSerializableAttribute[])type.GetCustomAttributes(typeof(ItemSerializableAttribute), false);

            if (atts.Length > 0)
            {
                SerializableItemType itemType = new SerializableItemType();
                ItemSerializableAttribute att = atts[0];

                itemType.Name = Galmeria.Reflection.ResourceExtractor.ExtractString(att.Name);
                // A missing name falls back to the CLR type name, and Text below falls back to
                // that resulting name.
                if (string.IsNullOrEmpty(itemType.Name))
                {
                    itemType.Name = type.Name;
                }

                itemType.Category = Galmeria.Reflection.ResourceExtractor.ExtractString(att.Category);
                itemType.Tab = Galmeria.Reflection.ResourceExtractor.ExtractString(att.Tab);
                itemType.Description = Galmeria.Reflection.ResourceExtractor.ExtractString(att.Description);
                itemType.Text = Galmeria.Reflection.ResourceExtractor.ExtractString(att.Text);
                if (string.IsNullOrEmpty(itemType.Text))
                {
                    itemType.Text = itemType.Name;
                }
                itemType.Image = att.Icon;

                // The type is stored through the item type's object provider.
                IObjectProvider<Type> provider = itemType;
                if (provider != null)
                {
                    provider.Object = type;
                }

                // Only public properties are considered, and of those only the ones carrying
                // ItemPropertySerializableAttribute directly are kept.
                PropertyInfo[] properties = type.GetProperties();
                List<PropertyInfo> ps = new List<PropertyInfo>();
                foreach (PropertyInfo property in properties)
                {
                    ItemPropertySerializableAttribute[] atributes = (ItemPropertySerializableAttribute[])property.GetCustomAttributes(typeof(ItemPropertySerializableAttribute), false);
                    if (atributes.Length > 0)
                    {
                        ps.Add(property);
                    }
                }

                // GetProperties returns properties in no guaranteed order, so sorting by name
                // gives the cached property list a stable order; CompareTo uses a
                // culture-sensitive comparison.
                ps.Sort(delegate(PropertyInfo p1, PropertyInfo p2)
                {
                    return p1.Name.CompareTo(p2.Name);
                });

                itemType.Properties.AddRange(ps);

                SerializableItemTypeCache.Add(itemType);
            }
        }
    }
}
