/*
 * Builds a constant map from value type to comparator. It combines the injected comparators with
 * those that each generator produces from the current type definitions. The map is filled once in
 * the constructor and held in a readonly field.
 */
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Collections.WriteProtected.ReadOnly.List;

namespace Galmeria.ValueObjectsComparison
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed partial class ConcurrentValueObjectsComparatorsProvider : IConcurrentValueObjectsComparatorsProvider
    {
        /// <summary>
        /// Fixed comparators are added first, followed by the generated ones in generator order.
        /// Every comparator is keyed by its own SupportedType.
        /// </summary>
        public ConcurrentValueObjectsComparatorsProvider(
            IReadOnlyList<IValueObjectComparator> comparators,
            IReadOnlyList<IValueObjectsComparatorsGenerator> generators,
            IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);
            Guard.ThrowIf.Argument.IsNull(generators);
            Guard.ThrowIf.Argument.IsNull(comparators);
            ConstantDictionary<Type, IValueObjectComparator>.Builder builder =
                ConstantDictionary.CreateBuilder<Type, IValueObjectComparator>();
            foreach (IValueObjectComparator comparator in ReadOnlyListStatic.ToReadOnly(comparators))
                builder.Add(comparator.SupportedType, comparator);
            foreach (IValueObjectsComparatorsGenerator generator in ReadOnlyListStatic.ToReadOnly(generators))
                foreach (IValueObjectComparator comparator in
                         generator.Generate(typeDefinitionProvider.TypeDefinitions))
                    builder.Add(comparator.SupportedType, comparator);
            _comparators = builder.MoveToConstant();
        }

        private readonly ConstantDictionary<Type, IValueObjectComparator> _comparators;
    }
}
