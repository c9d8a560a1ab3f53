/*
 * Checks at construction that the provider has a comparator for every type definition's value
 * type. If any are missing, it throws a single ArgumentException naming all of them, separated by
 * commas.
 */
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ValueObjectsComparison
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentValueObjectsComparatorsValidator
    {
        public ConcurrentValueObjectsComparatorsValidator(IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider, IConcurrentValueObjectsComparatorsProvider comparatorsProvider)
        {
            Guard.ThrowIf.Argument.IsNull(comparatorsProvider);
            Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);            
            var missingComparators = new List<Type>();
            
            foreach (ITypeDefinition value in ReadOnlyListStatic.ToReadOnly(typeDefinitionProvider.TypeDefinitions))
            {
                // Every definition is checked before anything is thrown, so the message lists all
                // missing types rather than just the first. A value type shared by several
                // definitions is listed once per definition.
                if (!comparatorsProvider.TryGetComparator(value.ValueType, out _))
                    missingComparators.Add(value.ValueType);
            }
            if(missingComparators.Any())
                throw new ArgumentException($"Comparators for {string.Join(",",missingComparators)} not found");
        }
    }
}
