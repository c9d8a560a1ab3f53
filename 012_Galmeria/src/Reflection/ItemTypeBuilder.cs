/*
 * Creates a ReflectionItemType for a CLR type and has it build its properties with the given
 * sub-property callback; the shorter overloads pass a null callback and false.
 */
using System;
using Galmeria.Utils;
using Galmeria.Reflection;

namespace Galmeria.Reflection
{
	public static class ItemTypeBuilder
	{
		public static IItemType GetItemType(Type type)
		{
			return GetItemType(type, null);
		}

		public static IItemType GetItemType(Type type, GetSubPropertyValue getSubPropertyValue)
		{
            return GetItemType(type, false, getSubPropertyValue);
		}

        public static IItemType GetItemType(Type type, bool subProperty, GetSubPropertyValue getSubPropertyValue)
		{
            ReflectionItemType itemType = new ReflectionItemType(type);
            itemType.BuildProperties(getSubPropertyValue);
			return itemType;
		}
	}
}
