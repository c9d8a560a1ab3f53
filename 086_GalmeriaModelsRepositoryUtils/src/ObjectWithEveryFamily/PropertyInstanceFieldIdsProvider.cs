/*
 * Exposes a family's properties keyed by their property id, where each value is an InstanceFieldId
 * built from the family id and the property's data field id rather than the property's own value.
 * Properties whose description names a referenced object type are instead passed, together with
 * their evaluated value, to GetValueWithReferenceObject. Both lookup by id and full enumeration go
 * through GetPropertyInstanceFieldIdWithPossibleReference, so they yield the same kind of value
 * for the same property.
 */
namespace Galmeria.ModelsRepository.Utils.ObjectWithEveryFamily
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily;
    using Galmeria.ModelsRepository.Connection;
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.Families;
    using Galmeria.ModelsRepository.ObjectsProperties;

    internal sealed partial class PropertyInstanceFieldIdsProvider : IPropertyValuesProvider
    {
        private readonly IRepositoryConnectionDataAccess _connectionDataAccess;
        private readonly IReadOnlyFamily _family;

        public PropertyInstanceFieldIdsProvider(IReadOnlyFamily family, IRepositoryConnectionDataAccess connectionDataAccess)
        {
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(family, nameof(family));
            _family = family;
            _connectionDataAccess = connectionDataAccess;
        }

        public bool TryGetValue(DataValueFieldId dataValueFieldId, [MaybeNullWhen(false)] out object value)
        {
            Guard.ThrowIf.Argument.IsNull(dataValueFieldId, nameof(dataValueFieldId));

            // Membership is checked first so that GetProperty is only called for ids the family
            // holds. Unknown ids yield false and null.
            if (!_family.ContainsProperty(dataValueFieldId))
            {
                value = null;
                return false;
            }

            var property = _family.GetProperty(dataValueFieldId);
            value = GetPropertyInstanceFieldIdWithPossibleReference(_family, property);
            return true;
        }

        /// <summary>
        /// Lazy sequence: every enumeration evaluates every property anew and builds new values.
        /// </summary>
        public IEnumerable<KeyValuePair<DataValueFieldId, object?>> Values => _family.GetProperties().Select(property => new KeyValuePair<DataValueFieldId, object?>(property.PropertyDescription.PropertyId, this.GetPropertyInstanceFieldIdWithPossibleReference(_family, property)));

        private object GetPropertyInstanceFieldIdWithPossibleReference(IReadOnlyFamily family, IReadOnlyPropertyInstance property)
        {
            // Evaluation runs for every property, but its value is only passed on for properties
            // with a referenced object type.
            var evaluationResult = property.Evaluate();
            var value = evaluationResult.Value;
            // The id pairs the owning family's id with the property's data field id. For example,
            // family F and data field D give InstanceFieldId(F, D).
            var instanceFieldId = new InstanceFieldId(family.Id, property.FieldId.DataFieldId);

            if (property.PropertyDescription.ReferencedObjectType.HasValue)
            {
                return GetValueWithReferenceObject(value, instanceFieldId, property.PropertyDescription.ReferencedObjectType.Value);
            }

            return instanceFieldId;
        }

        /// <summary>
        /// Pairs the field id with a reference to the product instance that has the given instance
        /// id. If that instance cannot be loaded, the reference stays null, but a
        /// ValueWithReferenceObject is still returned.
        /// </summary>
        private ValueWithReferenceObject GetValueWithReferenceProductInstance(InstanceFieldId instanceFieldId, InstanceId referenceInstanceId)
        {
            IReferenceObjectWithEveryFamily? reference = null;
            if (RemoteProductInstanceWithEveryFamily.TryCreate(_connectionDataAccess, new ProductInstanceId(referenceInstanceId), out var referencedProduct))
            {
                reference = new ReferenceObjectWithEveryFamily(referencedProduct);
            }

            return new ValueWithReferenceObject(instanceFieldId, reference);
        }
    }
}
