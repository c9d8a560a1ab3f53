/*
 * Creates one EnumCollectionComparator for each type definition whose value type is a non-string
 * enumerable with an enum as its first generic argument. Generate walks the definitions, and
 * IsEnumCollection extracts that element type. The open generic type held in
 * EnumCollectionConverterType is then closed over that type and instantiated by reflection. The
 * resulting list is returned as a constant list.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ValueObjectsComparison.Comparators
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class EnumCollectionComparatorsGenerator : IValueObjectsComparatorsGenerator
    {
        public ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitions);
            ConstantList<IValueObjectComparator>.Builder builder = ConstantList.CreateBuilder<IValueObjectComparator>();
            foreach (ITypeDefinition typeDefinition in ReadOnlyListStatic.ToReadOnly(typeDefinitions))
            {
                if (IsEnumCollection(typeDefinition, out Type? underlyingType))
                {
                    // This relies on EnumCollectionComparator declaring no constructor and so
                    // having the implicit parameterless one. For example, a list of some enum E
                    // yields EnumCollectionComparator<E>.
                    var converter = (IValueObjectComparator?)Activator.CreateInstance(EnumCollectionConverterType.MakeGenericType(underlyingType));
                    Guard.ThrowIf.Variable.IsNull<IValueObjectComparator>(converter);                    
                    builder.Add(converter);
                }
            }
            return builder.MoveToConstant();
        }

        private static bool IsEnumCollection(
            ITypeDefinition typeDefinition,
            [MaybeNullWhen(false)] out Type underlyingType)
        {
            underlyingType = null;
            // Only the first generic argument is examined. A type with no generic arguments gives
            // null from FirstOrDefault and is rejected.
            if (typeDefinition.ValueType.IsEnumerableExceptingString())
            {
                Type[] types = typeDefinition.ValueType.GenericTypeArguments;
                underlyingType = types.FirstOrDefault();
            }
            // When this returns false, underlyingType may still hold a non-enum type, which the
            // caller ignores.
            return underlyingType != null && underlyingType.IsEnum;
        }

        private static readonly Type EnumCollectionConverterType = typeof(EnumCollectionComparator<>);
    }
}
