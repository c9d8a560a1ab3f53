/*
 * Keeps a map from instance field id to a custom value setter that callers register with
 * SetCustomValueSetter and read back with TryGetCustomValueSetter. The map is a
 * ConcurrentDictionary, so registrations and lookups may come from different threads without extra
 * locking.
 */
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties
{
    [global::Galmeria.Core.Container.Attributes.InstancePerMatchingLifetimeScope(typeof(global::Galmeria.Core.Container.LifetimeScopes.IApplicationLifetimeTag))]
    internal sealed class ConcurrentCustomPropertyInstanceValueSetterProvider : global::Galmeria.ModelsRepository.ObjectsProperties.IConcurrentCustomPropertyInstanceValueSetterProvider
    {
        /// <summary>
        /// One entry per field id; the dictionary is created with the provider and only grows or is
        /// overwritten, never cleared.
        /// </summary>
        private readonly ConcurrentDictionary<global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId, global::Galmeria.ModelsRepository.ObjectsProperties.ICustomPropertyInstanceValueSetter> _valueSetters = new ConcurrentDictionary<global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId, global::Galmeria.ModelsRepository.ObjectsProperties.ICustomPropertyInstanceValueSetter>();

        public bool TryGetCustomValueSetter(global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId, [MaybeNullWhen(false)] out global::Galmeria.ModelsRepository.ObjectsProperties.ICustomPropertyInstanceValueSetter valueSetter)
        {
            // Returns false with a null setter when nothing was registered for fieldId, which the
            // MaybeNullWhen(false) annotation reflects.
            return _valueSetters.TryGetValue(fieldId, out valueSetter);
        }

        public void SetCustomValueSetter(global::Galmeria.ModelsRepository.DataProvider.InstanceFieldId fieldId, global::Galmeria.ModelsRepository.ObjectsProperties.ICustomPropertyInstanceValueSetter valueSetter)
        {
            // Rejecting null here means a true result from TryGetCustomValueSetter always comes
            // with a non-null setter.
            global::Guard.ThrowIf.Argument.IsNull(valueSetter, nameof(valueSetter));
            // The indexer replaces any setter already stored for the same field id, so the last
            // registration wins instead of throwing.
            _valueSetters[fieldId] = valueSetter;
        }
    }
}
