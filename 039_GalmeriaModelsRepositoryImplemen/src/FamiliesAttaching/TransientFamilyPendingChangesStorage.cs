/*
 * Collects deferred property actions for one transient family, keyed by field id, and applies them
 * to a product instance in one pass. Setters call SetActionForField, MarkAttached marks the family
 * to be kept, and ApplyChanges then either removes the family or attaches it and replays the
 * stored actions.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Implementation.FamiliesAttaching
{
    internal sealed class TransientFamilyPendingChangesStorage<TFacade> : ITransientFamilyPendingChangesStorage where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        /// <summary>
        /// Holds one untyped action per field; writing a field again through the indexer replaces
        /// its earlier action.
        /// </summary>
        private readonly Dictionary<DataValueFieldId, Action<IPropertyInstance>> _actions = new Dictionary<DataValueFieldId, Action<IPropertyInstance>>();
        private bool _isAttached;

        public void SetActionForField<T>(DataValueFieldId fieldId, Action<IPropertyInstance<T>> action)
        {
            Guard.ThrowIf.Argument.IsNull(action, nameof(action));
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
            // The typed action is wrapped in a cast, so a property whose value type differs from T
            // throws InvalidCastException when the changes are applied, not here.
            _actions[fieldId] = instance => action((IPropertyInstance<T>) instance);
        }

        public void MarkAttached()
        {
            _isAttached = true;
        }

        public void ApplyChanges(IProductInstance productInstance)
        {
            Guard.ThrowIf.Argument.IsNull(productInstance, nameof(productInstance));

            // If MarkAttached was never called, the family is removed and all queued actions are
            // dropped.
            if (!_isAttached)
            {
                productInstance.RemoveTransientFamily<TFacade>();
                return;
            }
            
            ProductInstancePredefinedTransientFamily<TFacade> family = productInstance.GetOrAttachTransientFamily<TFacade>();

            // Iterates the family's properties rather than the stored actions, so actions for
            // field ids the family does not have are never run.
            foreach (var propertyInstance in family.GetProperties())
            {
                if (_actions.TryGetValue(propertyInstance.PropertyDescription.PropertyId, out Action<IPropertyInstance>? action))
                {
                    action(propertyInstance);
                }
                else
                {
                    // Any property with no queued action has its transient value cleared, so
                    // applying changes resets every field that was not set.
                    propertyInstance.ClearTransientValue();
                }
            }
        }
    }
}
