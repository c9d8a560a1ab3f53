/*
 * Builds one closed EnumComparator<T> for each enum-typed definition in the input and returns them
 * as a constant list. Definitions whose value type is not an enum are skipped, so an input without
 * enums gives an empty list.
 */
namespace Galmeria.ValueObjectsComparison.Comparators;

[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class EnumComparatorsGenerator : IValueObjectsComparatorsGenerator
{
    /// <inheritdoc />
    public ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitions);
        var builder = ConstantList.CreateBuilder<IValueObjectComparator>(0);
        foreach (var typeDefinition in typeDefinitions)
        {
            // The IsEnum check keeps MakeGenericType below from throwing on the struct, Enum
            // constraint.
            if (!typeDefinition.ValueType.IsEnum)
            {
                continue;
            }
            // Closes the open generic over this definition's enum type and creates it through its
            // parameterless constructor.
            var comparator = (IValueObjectComparator)Activator.CreateInstance(EnumComparatorType.MakeGenericType(typeDefinition.ValueType))!;
            Guard.ThrowIf.Variable.IsNull(comparator);
            builder.Add(comparator);
        }
        return builder.MoveToConstant();
    }

    /// <summary>
    /// Open generic definition, held once so each Generate call only has to close it.
    /// </summary>
    private static readonly Type EnumComparatorType = typeof(EnumComparator<>);
}
