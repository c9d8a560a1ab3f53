/*
 * Builds a read-only table from each value type in the type definition schema to a property
 * instance creator. The table is built once, in the constructor. Each creator comes from closing
 * PropertyInstanceCreatorT<> over the value type by reflection. For example, a definition whose
 * ValueType is int yields a new PropertyInstanceCreatorT<int>, stored under typeof(int).
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;
using Galmeria.Collections.WriteProtected.Constant.List;
using System;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentPropertyInstanceCreatorsProvider : IConcurrentPropertyInstanceCreatorsProvider
{
    public ConcurrentPropertyInstanceCreatorsProvider(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));
        // Built eagerly, so a value type that cannot close the generic creator makes construction
        // itself throw rather than a later lookup.
        PropertyInstanceCreators = BuildPropertyCreators(typeDefinitionSchema.TypeDefinitions);
    }

    public ConstantDictionary<Type, IPropertyInstanceCreator> PropertyInstanceCreators { get; }

    private static ConstantDictionary<Type, IPropertyInstanceCreator> BuildPropertyCreators(ConstantList<ITypeDefinition> typeDefinitions)
    {
        return typeDefinitions.ToConstantDictionary(definition => definition.ValueType, definition => NewPropertyCreator(definition.ValueType));
    }

    private static IPropertyInstanceCreator NewPropertyCreator(Type fieldType)
    {
        // Activator.CreateInstance needs a public parameterless constructor on the closed type.
        // The "as" cast yields null if that type does not implement IPropertyInstanceCreator.
        IPropertyInstanceCreator? copier = Activator.CreateInstance(MakeGenericPropertyCreator(fieldType)) as IPropertyInstanceCreator;
        // Turns a failed cast into an exception, so the dictionary never holds a null creator.
        Guard.ThrowIf.Variable.IsNull(copier, nameof(copier));
        return copier;
    }

    /// <summary>
    /// MakeGenericType throws ArgumentException when fieldType breaks a constraint on
    /// PropertyInstanceCreatorT&lt;&gt;.
    /// </summary>
    private static Type MakeGenericPropertyCreator(Type fieldType)
        => typeof(PropertyInstanceCreatorT<>).MakeGenericType(fieldType);
}
