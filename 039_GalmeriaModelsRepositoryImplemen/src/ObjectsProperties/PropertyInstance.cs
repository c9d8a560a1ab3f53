/*
 * Wraps one typed field of a family instance and routes every read, edit and lock change for it
 * through the shared value provider and the connection's persistent and transient data access.
 * Reads go through the provider. Writes build a constant, formula or delegate value and pass
 * validation before storage. Persistent writes must pass the editability check and the state check
 * in CheckState. Transient writes skip the editability check but still pass CheckState. A field
 * marked auto-unlockable in transient storage is treated as editable, and the first persistent
 * write unlocks it in the context-free family and in its shorter parent contexts.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Galmeria.ExpressionEvaluator;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties
{
	public sealed class PropertyInstance<T>: IPropertyInstance<T>, IReadOnlyPropertyInstance<T>
	{
		/// <summary>
		/// Source of the persistent and transient read and write accessors that every member asks
		/// for again on each call.
		/// </summary>
		private readonly IRepositoryConnectionDataAccess                            _connectionDataAccess;
		/// <summary>
		/// Evaluates values, reports lock state and checks candidate values; this instance does no
		/// evaluation itself.
		/// </summary>
		private readonly IConcurrentPropertyInstanceValueProvider                   _propertyInstanceValueProvider;
		/// <summary>
		/// Rewrites a formula expression so it keeps only the variables it actually uses.
		/// </summary>
		private readonly IConcurrentDependencyRemover                               _dependencyRemover;

		public PropertyInstance(InstanceFieldId instanceFieldId, IRepositoryConnectionDataAccess connectionDataAccess, IPropertyDescription propertyDescription,
		                        IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
		                        IConcurrentDependencyRemover dependencyRemover)
		{
			Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
			Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
			Guard.ThrowIf.Argument.IsNull(propertyInstanceValueProvider, nameof(propertyInstanceValueProvider));
			Guard.ThrowIf.Argument.IsNull(dependencyRemover, nameof(dependencyRemover));
			FieldId = instanceFieldId;
			_connectionDataAccess = connectionDataAccess;
			_propertyInstanceValueProvider = propertyInstanceValueProvider;
			PropertyDescription = propertyDescription;
			_dependencyRemover = dependencyRemover;
		}

		public InstanceFieldId	FieldId			{ get; }
		public Type				ValueType		=> typeof(T);

		public IPropertyDescription PropertyDescription { get; }

		/// <summary>
		/// Without a context, the property's declared lock state decides. Inside a context, the
		/// lock can be changed only when the value itself is editable.
		/// </summary>
		public bool IsUnlockEditable => FieldId.FamilyId.ContextId.IsEmpty() ? PropertyDescription.LockState==LockState.Unlock : IsEditable;

		public bool IsUnlocked
		{
			get
			{
				// Only the yes/no answer is used here; IsEditable reads the opened context size
				// from the same call.
				return _propertyInstanceValueProvider.IsInstanceValueOpened(_connectionDataAccess, PropertyDescription, FieldId, out int _);
			}
		}

		public IPropertyInstanceValue<T>		Evaluate()
		{
			// The provider reports the outcome, the value and the field ids it read while
			// evaluating. All three are kept in the returned value.
			var	result	= _propertyInstanceValueProvider.TryEvaluate<T>(_connectionDataAccess, FieldId, PropertyDescription, out T? value, out var evaluatedFieldIds);
			return new PropertyInstanceValue<T>(result, evaluatedFieldIds, value);
		}

		public bool	TryGetCurrentContextInstanceValue<TValue>([MaybeNullWhen(false)] out TValue value) where TValue: IEvaluableValue =>
			_propertyInstanceValueProvider.TryGetCurrentContextInstanceValue(_connectionDataAccess, FieldId, out value);

		public bool			IsDefined
		{
			get
			{
				// Asks the provider for any instance value of this field. IsDefault, by contrast,
				// checks only for a value set directly in the current context.
				return _propertyInstanceValueProvider.TryGetInstanceValue<IEvaluableValue<T>>(_connectionDataAccess, FieldId, PropertyDescription, out var _, out var _);
			}
		}

		public bool	IsDefault
		{
			get
			{
				var	reader	= ReadAccess();
				return !reader.TryGetCurrentContextInstanceValue<IEvaluableValue<T>>(FieldId, out var _);
			}
		}

		public bool IsEditable
		{
			get
			{
				// The transient auto-unlock flag set by MakeAutoUnlockable overrides every check
				// below.
				if(_connectionDataAccess.TransientReadAccess().IsAutoUnlockable(FieldId))
					return true;

				// A transient value for this field in the current context blocks persistent edits.
				bool	readOnlyContext = _connectionDataAccess.TransientReadAccess().TryGetCurrentContextInstanceValue(FieldId, out IEvaluableValue<T> _);
				if(readOnlyContext)
					return false;

				if(FieldId.FamilyId.ContextId.IsEmpty())
					return true;

				_propertyInstanceValueProvider.IsInstanceValueOpened(_connectionDataAccess, PropertyDescription, FieldId, out int openedContextSize);
				// Example: if the context's root path has 3 elements, an opened size of 2 gives
				// false and an opened size of 3 gives true.
				return openedContextSize>=FieldId.FamilyId.ContextId.RootPathId.Length;
			}
		}

		public bool IsConstantAllowed
		{
			get
			{
				bool	hasValue	= _connectionDataAccess.ReadAccess().TryGetCurrentContextInstanceValue(FieldId, out IEvaluableValue<T>? value);
				// A constant may replace no value or another constant. It may not replace any
				// other kind of value already set in the current context.
				return !hasValue || value is IConstantValue;
			}
		}

		IReadOnlyPropertyInstance<TValue> IReadOnlyPropertyInstance.AsProperty<TValue>()
		{
			return AsProperty<IReadOnlyPropertyInstance<TValue>>();
		}

		bool IReadOnlyPropertyInstance.TryCast<TValue>([MaybeNullWhen(false)] out IReadOnlyPropertyInstance<TValue> property)
		{
			return TryCast(out property);
		}

		IPropertyInstance<TValue> IPropertyInstance.AsProperty<TValue>()
		{
			return AsProperty<IPropertyInstance<TValue>>();
		}

		bool IPropertyInstance.TryCast<TValue>([MaybeNullWhen(false)] out IPropertyInstance<TValue> property)
		{
			return TryCast(out property);
		}

		IReadOnlyPropertyInstance IPropertyInstance.ToReadOnly()
		{
			return this;
		}

		public IReadOnlyPropertyInstance<T>	ToReadOnly()
		{
			return this;
		}

		private TProperty AsProperty<TProperty>() where TProperty: class, IPropertyInstanceBase
		{
			// Casts only this same object. No adapter is created, so a TValue other than T fails.
			if(TryCast(out TProperty property))
				return property;
			throw new InvalidCastException("Try cast " + GetType().FullName + " to " + typeof(TProperty).FullName);
		}

		private bool TryCast<TProperty>([MaybeNullWhen(false)] out TProperty propertyInstance) where TProperty: class, IPropertyInstanceBase
		{
			if(this is TProperty result)
			{
				propertyInstance	= result;
				return true;
			}
			propertyInstance	= default;
			return false;
		}

		private IDataProviderReadAccess		ReadAccess()
		{
			return _connectionDataAccess.ReadAccess();
		}

		private IDataProviderWriteAccess	WriteAccess()
		{
			return _connectionDataAccess.WriteAccess();
		}

		IPropertyInstanceValue IReadOnlyPropertyInstance.Evaluate()
		{
			return Evaluate();
		}

		[SuppressMessage("ReSharper", "ParameterTypeCanBeEnumerable.Local")]
		[SuppressMessage("Design", "CA1062:Проверить аргументы или открытые методы", Justification = "<Ожидание>")]
		public bool							TryGetInstanceValue([MaybeNullWhen(false)] out IEvaluableValue value)
		{
			// Untyped counterpart of IsDefined that also returns the found value.
			return _propertyInstanceValueProvider.TryGetInstanceValue(_connectionDataAccess, FieldId, PropertyDescription, out value, out var _);
		}

		public void	SetUntypedValue(Object  value)
		{
			Guard.ThrowIf.Argument.IsNull(value, nameof(value));

			// A value whose runtime type is not T throws InvalidCastException here, before any of
			// SetValue's checks.
			SetValue((T) value);
		}

		public void	SetValueFormula(ConstantList<InstanceFieldId> variables, String expression)
		{
			// remove duplicates (multiple references to dependency)
			Guard.ThrowIf.Argument.IsStructNotInitialized	(variables.IsValid, nameof(variables));
			Guard.ThrowIf.Argument.IsNull					(expression, nameof(expression));

			// Validation and storage use only the variables the remover kept, so references
			// dropped from the expression are never checked.
			var	transformedExpression	= _dependencyRemover.CleanupDependencies(expression, variables, out ConstantList<InstanceFieldId> actualVariables);
			foreach(InstanceFieldId variable in actualVariables)
				ValidateBelongToSameModel(variable);

			SetValueInternal(new FormulaValue<T>(actualVariables, transformedExpression));
		}

		public void SetValueIndirectFormula(ConstantList<IndirectInstanceFieldId> variables, string expression)
		{
			Guard.ThrowIf.Argument.IsStructNotInitialized	(variables.IsValid, nameof(variables));
			Guard.ThrowIf.Argument.IsNull					(expression, nameof(expression));

			var	transformedExpression	= _dependencyRemover.CleanupDependencies(expression, variables, out var actualVariables);
			foreach(IndirectInstanceFieldId variable in actualVariables)
				ValidateBelongToSameModelOrNotSet(variable);

			SetValueInternal(new IndirectFormulaValue<T>(actualVariables, transformedExpression));
		}

		public void	SetTransientValueFormula(ConstantList<InstanceFieldId> variables, String expression)
		{
			// remove duplicates (multiple references to dependency)
			Guard.ThrowIf.Argument.IsStructNotInitialized	(variables.IsValid, nameof(variables));
			Guard.ThrowIf.Argument.IsNull					(expression, nameof(expression));

			// Same cleanup and checks as SetValueFormula, but the result is stored in transient
			// storage without any editability check.
			var	transformedExpression	= _dependencyRemover.CleanupDependencies(expression, variables, out ConstantList<InstanceFieldId> actualVariables);
			foreach(InstanceFieldId variable in actualVariables)
				ValidateBelongToSameModel(variable);

			SetTransientValueInternal(new FormulaValue<T>(actualVariables, transformedExpression));
		}

		public void	SetValueDependent(InstanceFieldId valueSource)
		{
			ValidateBelongToSameModel(valueSource);
			// Throws before anything is stored if the source value cannot be read as type T.
			ValidateTypeCompatibility(valueSource);

			SetValueInternal(new DelegateValue<T>(valueSource));
		}

		public void SetTransientValueDependent(InstanceFieldId valueSource)
		{
			ValidateBelongToSameModel(valueSource);
			ValidateTypeCompatibility(valueSource);

			SetTransientValueInternal(new DelegateValue<T>(valueSource));
		}

		public void	SetValue(T newValue)
		{
			Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

			// Formula and delegate setters skip this check, so they can replace a constant.
			if(!IsConstantAllowed)
				throw new ValueCannotBeSetException(Implementation.Resources.Strings.CannotSetAConstantValueToAPropertySetByAFunction(PropertyDescription.Name));

			SetValueInternal(new ConstantValue<T>(newValue));
		}

		public void SetValueIgnoringLock(T newValue)
		{
			Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

			// Bypasses IsEditable, IsConstantAllowed, auto-unlock and CheckState, and writes
			// straight to persistent storage.
			WriteAccess().SetInstanceValue(FieldId, new ConstantValue<T>(newValue));
		}

		public void	SetTransientValue(T newValue)
		{
			Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));

			// Transient constants skip both IsEditable and IsConstantAllowed; only CheckState
			// applies.
			SetTransientValueInternal(new ConstantValue<T>(newValue));
		}

		public void	SetUnlock(Boolean isOpened)
		{
			if(!IsUnlockEditable)
				throw new ArgumentException("Lock state of property " + PropertyDescription.Name + " not editable");

			// Changes the opened flag only for this exact field id, in this context.
			WriteAccess().SetInstanceValueOpened(FieldId, isOpened);
		}

		public void	ClearInstanceValue()
		{
			if(!IsEditable)
				throw new ArgumentException("Property " + PropertyDescription.Name + " not editable");

			WriteAccess().ClearInstanceValue(FieldId);
		}

		public void ClearInstanceValueIgnoringLock()
		{
			// Clears persistent storage with no editability check.
			WriteAccess().ClearInstanceValue(FieldId);
		}

		public void ClearTransientValue()
		{
			// Removes only the transient value; the persistent value stays.
			_connectionDataAccess.TransientWriteAccess().ClearInstanceValue<T>(FieldId);
		}

		public void MakeAutoUnlockable()
		{
			// Sets the flag that makes IsEditable return true and makes the next persistent write
			// call UnlockAcrossAllPreviousContexts.
			_connectionDataAccess.TransientWriteAccess().MakeAutoUnlockable(FieldId);
		}

		public void UnlockAcrossAllPreviousContexts()
		{
			FamilyId	currentFamilyId	= FieldId.FamilyId;
			InstanceContextId	context		= currentFamilyId.ContextId;

			{
				// unlock current property of model object, is locked
				FamilyId newFamilyId = new FamilyId(currentFamilyId.DataObjectId);
				// Same object and data field with no context at all, so the context-free property
				// is unlocked first.
				InstanceFieldId createdTransactionId = new InstanceFieldId(newFamilyId, FieldId.DataFieldId);

				UnlockProperty(createdTransactionId);
			}

			if(context.IsEmpty())
				return;

			ContextPath newContextPath = default(ContextPath);

			// unlock property of parent objects, is locked
			foreach(var parentPathId in context.RootPathId.Backward().Take(context.Length-1))
			{
				newContextPath = newContextPath.AppendToTop(parentPathId);

				FamilyId	newFamilyId	= new FamilyId(currentFamilyId.DataObjectId, new InstanceContextId(newContextPath));
				InstanceFieldId newInstanceFieldId = new InstanceFieldId(newFamilyId, FieldId.DataFieldId);

				UnlockProperty(newInstanceFieldId);
			}
		}

		private void	ValidateBelongToSameModel(InstanceFieldId instanceFieldId)
		{
			// Only the ModelId of the top objects is compared, so any object or context within the
			// same model is accepted.
			if(instanceFieldId.FamilyId.TopObjectId.ModelId != FieldId.FamilyId.TopObjectId.ModelId)
				throw new InvalidOperationException("Value can depend on each other only inside one model");
		}

		private void	ValidateBelongToSameModelOrNotSet(IndirectInstanceFieldId instanceFieldId)
		{
			if(instanceFieldId.ProductInstanceId.HasValue && instanceFieldId.ProductInstanceId.Value.TopObjectId.ModelId != FieldId.FamilyId.TopObjectId.ModelId)
				throw new InvalidOperationException("Value can depend on each other only inside one model");
		}

		[SuppressMessage("Design", "CA1062:Проверить аргументы или открытые методы", Justification = "<Ожидание>")]
		private void	ValidateTypeCompatibility(InstanceFieldId instanceFieldId)
		{
			try
			{
				// The value read is discarded. The call is made only so that the provider raises
				// InvalidCastException when the source field's value is not of type T.
				_propertyInstanceValueProvider.TryGetInstanceValue(_connectionDataAccess, instanceFieldId, PropertyDescription, out IEvaluableValue<T>? _, out int _);
			}
			catch(InvalidCastException)
			{
				// Only a cast failure is translated; other exceptions from the provider propagate
				// unchanged.
				throw new InvalidOperationException("Incompatible property type");
			}
		}

		private void	SetValueInternal<TFieldType>(TFieldType value) where TFieldType: IEvaluableValue<T>
		{
			if(!IsEditable)
				throw new ArgumentException("Property " + PropertyDescription.Name + " not editable");

			// The unlock writes happen after the editability check and before CheckState. A value
			// rejected by CheckState therefore still leaves those contexts opened.
			if(_connectionDataAccess.TransientReadAccess().IsAutoUnlockable(FieldId))
				UnlockAcrossAllPreviousContexts();

			CheckState(value);

			WriteAccess().SetInstanceValue(FieldId, value);
		}

		[SuppressMessage("Design", "CA1062:Проверить аргументы или открытые методы", Justification = "<Ожидание>")]
		private void	UnlockProperty(InstanceFieldId instanceFieldId)
		{
			WriteAccess().SetInstanceValueOpened(instanceFieldId, true);
		}

		private void SetTransientValueInternal<TFieldType>(TFieldType value) where TFieldType: IEvaluableValue<T>
		{
			CheckState(value);

			_connectionDataAccess.TransientWriteAccess().SetInstanceValue(FieldId, value);
		}

		private void CheckState(IEvaluableValue newValue)
		{
			// Evaluates the candidate as if it were already stored, so cycles and missing
			// dependencies are caught before the write.
			PropertyEvaluationState	evaluationResult = _propertyInstanceValueProvider.CalculateEvaluationStateForCandidateValue<T>(_connectionDataAccess, FieldId, PropertyDescription, newValue);
			switch(evaluationResult)
			{
			case PropertyEvaluationState.CyclicDependency:
				throw new ValueCannotBeSetException(Implementation.Resources.Strings.CyclicDependenceInPropertyDetected(PropertyDescription.Name));

			case PropertyEvaluationState.MissingDependencies:
				throw new ValueCannotBeSetException(Implementation.Resources.Strings.DependenciesAreMissing(PropertyDescription.Name));

			case PropertyEvaluationState.Error:
				// An Error state is rejected only for a formula that also fails to compile. Other
				// values are accepted in that state, as are formulas that compile.
				if(newValue is IFormulaValue formula && !_propertyInstanceValueProvider.TryCompileFormula(formula, _connectionDataAccess))
					throw new ArgumentException(Implementation.Resources.Strings.ErrorInFormula(PropertyDescription.Name));
				break;

			default:
				// Any state not listed in the cases below ends up here and throws.
				throw new ArgumentOutOfRangeException(nameof(evaluationResult), evaluationResult, null);
			case PropertyEvaluationState.Ok:
			case PropertyEvaluationState.Temporary:
			case PropertyEvaluationState.Warnings:
			case PropertyEvaluationState.TemporaryWithWarnings:
			case PropertyEvaluationState.Transient:
			case PropertyEvaluationState.UnresolvedReferences:
				break;
			}
		}
	}
}
