/*
 * Creates data fields and reference dictionaries for a data provider scope. Field creation looks
 * up the type definition whose value type matches the requested type, in a map built once from the
 * schema. The generic overload creates the field that way and then sets the given value. Reference
 * dictionaries can be keyed by any type, so a generic creator for each key type is made by
 * reflection on first use and kept in a cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.ProjectScope;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;
using Galmeria.Extensions;

namespace Galmeria.ModelsRepository.DataProvider.Fields;

[InstancePerRequest(typeof(IDataProviderLifetimeTag))]
[SuppressMessage("AI", "S125")]
[SuppressMessage("Design", "CA1859")]
[SuppressMessage("Usage", "MA0049:Type name should not match containing namespace")]
internal sealed class FieldFactory : IFieldFactory
{
    private readonly IReadOnlyDictionary<Type, ITypeDefinition> _dataFieldCreators;

    private readonly Dictionary<Type, IReferenceDictionaryCreator> _referenceDictionaryCreators =
        new Dictionary<Type, IReferenceDictionaryCreator>();

    public FieldFactory(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
    {
        Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema);
        // Keys the schema's type definitions by the value type they describe, so a requested field
        // type maps directly to its definition.
        _dataFieldCreators = typeDefinitionSchema.TypeDefinitions.ToDictionary(definition => definition.ValueType);
    }

    [PublicInterface]
    public IDataField CreateField(Type fieldType)
    {
        Guard.ThrowIf.Argument.IsNull(fieldType);
        // ReSharper disable once ThrowIfAlternative
        if (!_dataFieldCreators.TryGetValue(fieldType, out var typeDefinition))
        {
            throw new NotSupportedException("Type definition: typeDefinition: " + fieldType.Name);
        }

        return typeDefinition.CreateField();
    }

    [PublicInterface]
    public IDataField CreateField<T>(T value)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        var newField = CreateField(typeof(T));
        ((IDataField<T>)newField).SetValue(value);
        return newField;
    }

    [PublicInterface]
    public IDictionary CreateReferenceDictionary(Type keyType)
    {
        Guard.ThrowIf.Argument.IsNull(keyType);
        // A creator made for a key type is kept in _referenceDictionaryCreators and reused. Every
        // call still gets a new empty dictionary from it.
        return _referenceDictionaryCreators.GetOrAdd(keyType, () => MakeGenericCreator(keyType))
            .CreateReferenceDictionary();
    }

    [SuppressMessage("ReSharper", "PatternAlwaysMatches")]
    private IReferenceDictionaryCreator
        MakeGenericCreator(Type keyType)
    {
        // Closes ReferenceDictionaryCreator over the key type. For example, typeof(string) gives
        // ReferenceDictionaryCreator of string, whose dictionaries map string keys to
        // RepositoryObjectId.
        var referenceDictionaryCreator =
                    (IReferenceDictionaryCreator?)Activator.CreateInstance(
                        typeof(ReferenceDictionaryCreator<>).MakeGenericType(keyType));
        Guard.ThrowIf.Variable.IsNull(referenceDictionaryCreator);
        return referenceDictionaryCreator!;
    }
}
