/*
 * Builds a constant list of comparators from a read-only list of type definitions.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.ModelsRepository.DataProvider;
namespace Galmeria.ValueObjectsComparison;
interface IValueObjectsComparatorsGenerator
{
    ConstantList<IValueObjectComparator> Generate(IReadOnlyList<ITypeDefinition> typeDefinitions);
}
