/*
 * Records property changes on a transient family facade as deferred actions instead of writing
 * them directly. Each public setter operation from the base class lands in one of four overrides.
 * Each override checks its arguments, resolves the accessor expression into a DataValueFieldId
 * through the field id provider, and stores a lambda for that field in the pending changes
 * storage. The lambda later receives the real property instance and sets a value, a formula or a
 * dependency on it. Actual property writes therefore happen only when the storage runs its queued
 * actions.
 */
using System;
using System.Linq.Expressions;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Implementation.FamilyFacades;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Galmeria.ModelsRepository.Services;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Implementation.FamiliesAttaching
{
    /// <summary>
    /// Класс <c>TransientFamilyFacadeDelayedPropertiesSetter</c> специализируется на отложенной установке значений свойств объектов, деклариуемых прикладной областью
    /// </summary>
    internal sealed class TransientFamilyFacadeDelayedPropertiesSetter<TFacade> : FamilyFacadePropertiesSetterBase<TFacade, ITransientFamilyFacadePropertiesSetter<TFacade>>,
        ITransientFamilyFacadePropertiesSetter<TFacade> where TFacade : class, IPredefinedFamilyFacade, ISingleFamilyFacade
    {
        /// <summary>
        /// Turns facade property accessor expressions into the field ids used as keys in the
        /// pending changes storage.
        /// </summary>
        private readonly IConcurrentFamilyFacadeFieldIdProvider _familyFacadeFieldIdProvider;
        /// <summary>
        /// The storage that receives one deferred action per field; it is supplied by the caller
        /// and is not created here.
        /// </summary>
        private readonly ITransientFamilyPendingChangesStorage _pendingChangesStorage;

        /// <summary>
        /// Конструктор
        /// </summary>
        public TransientFamilyFacadeDelayedPropertiesSetter(IConcurrentFamilyFacadeFieldIdProvider familyFacadeFieldIdProvider,
            ITransientFamilyPendingChangesStorage pendingChangesStorage)
        {
            Guard.ThrowIf.Argument.IsNull(pendingChangesStorage, nameof(pendingChangesStorage));
            Guard.ThrowIf.Argument.IsNull(familyFacadeFieldIdProvider, nameof(familyFacadeFieldIdProvider));
            _familyFacadeFieldIdProvider = familyFacadeFieldIdProvider;
            _pendingChangesStorage = pendingChangesStorage;
        }

        /// <summary>
        /// Получить себя
        /// </summary>
        protected override ITransientFamilyFacadePropertiesSetter<TFacade> This
        {
            // Returns the instance itself so the base class can hand back the concrete setter
            // interface, for example to chain calls.
            get { return this; }
        }

        /// <summary>
        /// Установить значение свойства
        /// </summary>
        protected override void SetValueInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor,
            TProperty newValue)
        {
            // A null value is rejected here, before anything is queued, so no action is ever
            // stored for a null value.
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
            // The field id is resolved at call time from the accessor expression; only the write
            // to the property is deferred.
            DataValueFieldId fieldId = _familyFacadeFieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);
            // With the storage shown below, a later call for the same field replaces this action,
            // so the last set wins.
            _pendingChangesStorage.SetActionForField<TProperty>(fieldId, property => property.SetTransientValue(newValue));
        }

        /// <summary>
        /// Попробовать установить значение свойства
        /// </summary>
        protected override void TrySetValueInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, 
            TProperty newValue, out bool propertySet)
        {
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
            DataValueFieldId fieldId = _familyFacadeFieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);
            // Captured by the lambda below, which writes the property's editability into it when
            // the action runs.
            bool propertyIsEditable = false;
            
            _pendingChangesStorage.SetActionForField<TProperty>(fieldId, property =>
            {
                propertyIsEditable = property.IsEditable;

                // A non-editable property is left untouched rather than having its value
                // overwritten.
                if (propertyIsEditable)
                {
                    property.SetTransientValue(newValue);
                }
            });

            // propertySet copies the captured local as it stands when this line runs.
            propertySet = propertyIsEditable;
        }

        /// <summary>
        /// Установить формулу для получения значения свойства
        /// </summary>
        protected override void SetValueFormulaInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor, 
            ConstantList<InstanceFieldId> variables, string expression)
        {
            Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
            // variables is a struct, so it is checked through IsValid; a default ConstantList is
            // rejected.
            Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
            DataValueFieldId fieldId = _familyFacadeFieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);

            // The variables list and the expression text are captured and passed to
            // SetTransientValueFormula when the action runs.
            _pendingChangesStorage.SetActionForField<TProperty>(fieldId, property =>
                property.SetTransientValueFormula(variables, expression));
        }

        /// <summary>
        /// Получить значение свойства из значения другого свойства
        /// </summary>
        protected override void SetValueDependentInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor,
            InstanceFieldId dependentFieldId)
        {
            // Only the accessor is checked; dependentFieldId is captured as given.
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
            DataValueFieldId fieldId = _familyFacadeFieldIdProvider.FromPredefinedFacade<TFacade, TProperty>(accessor);

            _pendingChangesStorage.SetActionForField<TProperty>(fieldId, property =>
                property.SetTransientValueDependent(dependentFieldId));
        }
    }
}
