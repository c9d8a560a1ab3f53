/*
 * Writes facade properties through property instances resolved from accessor expressions. Each
 * operation resolves the instance, then dispatches on two flags fixed at construction. Transient
 * mode writes transient values. Ignore-locks mode bypasses locks. Otherwise ordinary instance
 * writes are made. Transient takes precedence when both flags are set. Public methods return the
 * setter itself so calls can be chained.
 */
using System.Linq.Expressions;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation.ObjectsProperties;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    internal sealed class FamilyFacadePropertiesSetter<TFacade> :
        FamilyFacadePropertiesSetterBase<TFacade,
            IFamilyFacadePropertiesSetter<TFacade>>, IFamilyFacadePropertiesSetter<TFacade>
        where TFacade : IPredefinedFamilyFacade
    {
        /// <summary>
        /// Maps an accessor expression such as x =&gt; x.Name to the IPropertyInstance that
        /// actually stores and evaluates the value.
        /// </summary>
        private readonly IPropertyInstanceByAccessorProvider<TFacade> _propertyInstanceByAccessorProvider;
        /// <summary>
        /// When true, every write goes to transient values and _ignoreLocks has no effect.
        /// </summary>
        private readonly bool _isTransient;
        private readonly bool _ignoreLocks;

        public FamilyFacadePropertiesSetter(
            IPropertyInstanceByAccessorProvider<TFacade> propertyInstanceByAccessorProvider, bool isTransient = false,
            bool ignoreLocks = false)
        {
            Guard.ThrowIf.Argument.IsNull(propertyInstanceByAccessorProvider, nameof(propertyInstanceByAccessorProvider));

            _propertyInstanceByAccessorProvider = propertyInstanceByAccessorProvider;
            _isTransient = isTransient;
            _ignoreLocks = ignoreLocks;
        }

        /// <summary>
        /// Lets the base class return this setter as the fluent interface type.
        /// </summary>
        protected override IFamilyFacadePropertiesSetter<TFacade> This => this;

        public IFamilyFacadePropertiesSetter<TFacade> SetUnlock<TProperty>(
            Expression<Func<TFacade, TProperty>> accessor, bool isUnlocked)
        {
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

            IPropertyInstance<TProperty> propertyInstance =
                _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

            // Unlock state is only changed for non-transient writes. In transient mode the call
            // resolves the property but changes nothing.
            if (!_isTransient)
            {
                propertyInstance.SetUnlock(isUnlocked);
            }

            return this;
        }

        public IFamilyFacadePropertiesSetter<TFacade> SetProperty<TProperty>(
            Expression<Func<TFacade, TProperty>> accessor,
            Func<TProperty, TProperty> valueUpdater)
        {
            Guard.ThrowIf.Argument.IsNull(valueUpdater, nameof(valueUpdater));
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

            IPropertyInstance<TProperty> propertyInstance =
                _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

            // The updater receives the currently evaluated value. A null result is rejected before
            // anything is written.
            TProperty newValue = valueUpdater(propertyInstance.Evaluate().Value);

            Guard.ThrowIf.Variable.IsNull(newValue, nameof(newValue));

            SetValueInternal(propertyInstance, newValue);

            return this;
        }

        /// <summary>
        /// Writes like the other setters but returns the written property's field id instead of the
        /// setter, for example to use as a dependency or formula variable.
        /// </summary>
        public InstanceFieldId SetSingleProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor,
            TProperty property)
        {
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
            Guard.ThrowIf.Argument.IsNull(property, nameof(property));

            IPropertyInstance<TProperty> propertyInstance =
                _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

            SetValueInternal(propertyInstance, property);

            return propertyInstance.FieldId;
        }

        public IFamilyFacadePropertiesSetter<TFacade> ClearValue<TProperty>(
            Expression<Func<TFacade, TProperty>> accessor)
        {
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

            IPropertyInstance<TProperty> propertyInstance =
                _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

            // Clearing follows the same precedence as writing: transient first, then
            // lock-ignoring, then an ordinary clear.
            if (_isTransient)
            {
                propertyInstance.ClearTransientValue();
            }
            else if (_ignoreLocks)
            {
                propertyInstance.ClearInstanceValueIgnoringLock();
            }
            else
            {
                propertyInstance.ClearInstanceValue();
            }

            return this;
        }

        protected override void SetValueDependentInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor,
            InstanceFieldId dependentFieldId)
        {
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

            IPropertyInstance<TProperty> propertyInstance =
                _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

            if (_isTransient)
            {
                propertyInstance.SetTransientValueDependent(dependentFieldId);
            }
            else if (_ignoreLocks)
            {
                // Dependent values cannot be set while ignoring locks. This mode throws
                // NotSupportedException.
                throw new NotSupportedException();
            }
            else
            {
                propertyInstance.SetValueDependent(dependentFieldId);
            }
        }

        protected override void SetValueFormulaInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor,
            ConstantList<InstanceFieldId> variables, string expression)
        {
            // variables is a struct, so it is checked for being initialized rather than for null.
            Guard.ThrowIf.Argument.IsStructNotInitialized(variables.IsValid, nameof(variables));
            Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

            IPropertyInstance<TProperty> propertyInstance =
                _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

            if (_isTransient)
            {
                propertyInstance.SetTransientValueFormula(variables, expression);
            }
            else if (_ignoreLocks)
            {
                // Formulas also have no lock-ignoring form and throw NotSupportedException in this
                // mode.
                throw new NotSupportedException();
            }
            else
            {
                propertyInstance.SetValueFormula(variables, expression);
            }
        }

        protected override void SetValueInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor,
            TProperty newValue)
        {
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));

            IPropertyInstance<TProperty> propertyInstance =
                _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

            SetValueInternal(propertyInstance, newValue);
        }

        protected override void TrySetValueInternal<TProperty>(Expression<Func<TFacade, TProperty>> accessor,
            TProperty newValue, out bool propertySet)
        {
            Guard.ThrowIf.Argument.IsNull(accessor, nameof(accessor));
            Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

            IPropertyInstance<TProperty> propertyInstance =
                _propertyInstanceByAccessorProvider.GetPropertyInstance(accessor);

            // The value is written only when the property instance reports it is editable.
            // Otherwise it is skipped without an exception.
            if (propertyInstance.IsEditable)
            {
                SetValueInternal(propertyInstance, newValue);
            }

            // IsEditable is read again after the write, so propertySet reflects the state after
            // any write.
            propertySet = propertyInstance.IsEditable;
        }

        /// <summary>
        /// Shared by every value-writing path, so the transient and lock-ignoring choice is made in
        /// one place.
        /// </summary>
        private void SetValueInternal<TProperty>(IPropertyInstance<TProperty> propertyInstance, TProperty newValue)
        {
            if (_isTransient)
            {
                propertyInstance.SetTransientValue(newValue);
            }
            else if (_ignoreLocks)
            {
                propertyInstance.SetValueIgnoringLock(newValue);
            }
            else
            {
                propertyInstance.SetValue(newValue);
            }
        }
    }
}
