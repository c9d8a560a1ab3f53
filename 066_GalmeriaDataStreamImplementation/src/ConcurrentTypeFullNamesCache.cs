/*
 * Maps full type names to types for dynamic type resolution and is pre-filled with the schema's
 * value types. It is backed by ConcurrentDictionary, so several streams can read and add entries
 * at once.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.DataStream.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal class ConcurrentTypeFullNamesCache : IConcurrentTypeFullNamesCache
    {
        private readonly ConcurrentDictionary<string, Type> _typeFullNames = new();

        public ConcurrentTypeFullNamesCache(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

            foreach (var typeDefinition in typeDefinitionSchema.TypeDefinitions)
            {
                var type = typeDefinition.ValueType;
                // The seeded keys are Type.FullName without an assembly part, so they match only
                // lookups whose formatted name carries no assembly part.
                _typeFullNames[type.FullName!] = type;
            }
        }

        public bool TryGetValue(string fullTypeName, [MaybeNullWhen(false)] out Type type)
        {
            ThrowIf.Argument.IsNull(fullTypeName, nameof(fullTypeName));

            return _typeFullNames.TryGetValue(fullTypeName, out type);
        }

        public void TryAdd(string fullTypeName, Type type)
        {
            ThrowIf.Argument.IsNull(fullTypeName, nameof(fullTypeName));
            ThrowIf.Argument.IsNull(type, nameof(type));

            // The indexer overwrites, so adding a name that is already present replaces its type
            // instead of being ignored.
            _typeFullNames[fullTypeName] = type;
        }
    }
}
