/*
 * Evaluates the value of a property on an instance field, following formula and delegate
 * dependencies across nested instance contexts. TryEvaluate and
 * CalculateEvaluationStateForCandidateValue both run TryEvaluateInternal. It borrows a pooled
 * EvaluationContext and walks fields with an explicit stack: TryGetInstanceValue finds each
 * field's stored value along its context root path, and constants are recorded at once. Values
 * with dependencies are met twice, first to push their dependencies and then to evaluate them from
 * the results already collected. Indirect formulas are converted to direct ones and cached for the
 * duration of one call. The outcome is reported as a PropertyEvaluationState alongside the value.
 */
using Galmeria.CommonValueObjects;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ExpressionEvaluator;
using Galmeria.Functional;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Utils;
using Guard;
using JetBrains.Annotations;
using Microsoft.Extensions.ObjectPool;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties
{
    [InstancePerRequest(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentPropertyInstanceValueProvider : IConcurrentPropertyInstanceValueProvider
    {
        /// <summary>
        /// Evaluates and compiles formula expressions against parameters built from dependency
        /// values.
        /// </summary>
        private readonly IConcurrentExpressionEvaluator _expressionEvaluator;
        /// <summary>
        /// Resolves type definitions by id or by CLR type; every default value used for unresolved,
        /// missing or cyclic fields comes from here.
        /// </summary>
        private readonly IConcurrentTypeDefinitionSchema _typeDefinitionSchema;
        /// <summary>
        /// Rewrites indirect formulas into formulas with direct InstanceFieldId dependencies.
        /// </summary>
        private readonly IConcurrentFormulaValueConverter _formulaValueConverter;

        public ConcurrentPropertyInstanceValueProvider
        (
            IConcurrentExpressionEvaluator expressionEvaluator,
            IConcurrentTypeDefinitionSchema typeDefinitionSchema,
            IConcurrentFormulaValueConverter formulaValueConverter
        )
        {
            ThrowIf.Argument.IsNull(formulaValueConverter);
            ThrowIf.Argument.IsNull(typeDefinitionSchema);
            ThrowIf.Argument.IsNull(expressionEvaluator);

            _expressionEvaluator = expressionEvaluator;
            _typeDefinitionSchema = typeDefinitionSchema;
            _formulaValueConverter = formulaValueConverter;
            // Each provider instance owns its own pool. Every evaluation call takes one context
            // and hands it back in a finally block, so overlapping calls work on separate
            // contexts.
            _objectPool = new DefaultObjectPoolProvider().Create(new EvaluationContextPooledObjectPolicy());
        }

        /// <summary>
        /// Holds the per-call scratch state: the work stack, the evaluated values, the visited set,
        /// the root field id and the converted indirect formulas.
        /// </summary>
        private readonly ObjectPool<EvaluationContext> _objectPool;

        public PropertyEvaluationState TryEvaluate<T>
        (
            IRepositoryConnectionDataAccess connectionDataAccess,
            InstanceFieldId fieldId,
            IPropertyDescription description,
            out T value,
            out EvaluationDependencies? evaluationDependencies
        )
        {
            ThrowIf.Argument.IsNull(description);
            ThrowIf.Argument.IsNull(connectionDataAccess);
            // Passes no candidate value, so the root field is read from the repository like every
            // other field.
            return TryEvaluateInternal(connectionDataAccess, fieldId, description, null, out value, out evaluationDependencies);
        }

        public PropertyEvaluationState CalculateEvaluationStateForCandidateValue<T>
        (
            IRepositoryConnectionDataAccess connectionDataAccess,
            InstanceFieldId fieldId,
            IPropertyDescription description,
            IEvaluableValue evaluableValue
        )
        {
            ThrowIf.Argument.IsNull(evaluableValue);
            ThrowIf.Argument.IsNull(description);
            ThrowIf.Argument.IsNull(connectionDataAccess);

            // The candidate replaces the root field's stored value only for this evaluation. The
            // computed value and dependencies are thrown away and only the state is returned.
            return TryEvaluateInternal(connectionDataAccess, fieldId, description, evaluableValue, out T _, out EvaluationDependencies? _);
        }

        private PropertyEvaluationState TryEvaluateInternal<T>
        (
            IRepositoryConnectionDataAccess connectionDataAccess,
            InstanceFieldId fieldId,
            IPropertyDescription description,
            IEvaluableValue? currentEvaluableValue,
            out T value,
            out EvaluationDependencies? evaluationDependencies
        )
        {
            // Stays null unless an indirect formula cannot be resolved or a value with
            // dependencies is evaluated. In the latter case it ends up describing the last such
            // value evaluated, which is the root when the root has dependencies, because the root
            // sits at the bottom of the stack.
            evaluationDependencies = default;
            var context = _objectPool.Get();
            PropertyEvaluationState? evaluationState = null;
            try
            {
                // TryAddInstanceFieldId compares every dependency with this id to detect a cycle
                // leading back to the requested field.
                context.FieldId = fieldId;
                evaluationState = default;
                // The root is pushed first, so it is evaluated last, once everything it depends on
                // has a result in EvaluatedValues.
                context.Stack.Push((fieldId, description));
                while (context.Stack.Any())
                {
                    var (currentFieldId, propertyDescription) = context.Stack.Peek();

                    // A field can already have a result when it was pushed by several dependents
                    // or defaulted to break a cycle; its stack entry is then just dropped.
                    if (context.EvaluatedValues.ContainsKey(currentFieldId))
                    {
                        _ = context.Stack.Pop();
                        continue;
                    }

                    // The number of context levels above the field. A value found at a smaller
                    // depth belongs to an ancestor context and makes the result temporary.
                    var rootPath = currentFieldId.FamilyId.ContextId.RootPathId;
                    var rootPathLength = rootPath.Length;
                    IEvaluableValue? evaluableValue;
                    int depth;
                    // The candidate is treated as if stored at the field's own level, so it never
                    // counts as temporary.
                    if (currentEvaluableValue is not null && currentFieldId == fieldId)
                    {
                        evaluableValue = currentEvaluableValue;
                        depth = rootPathLength;
                    }
                    else if (!TryGetInstanceValue<IEvaluableValue>(connectionDataAccess, currentFieldId, propertyDescription, out evaluableValue, out depth))
                    {
                        // The ??= keeps whichever state was set first, normally the root's. A
                        // missing value in a nested context reads as Temporary, and one at top
                        // level as Ok. SetFieldDefaultValue pops the stack entry, which is why the
                        // loop continues directly.
                        evaluationState ??= rootPathLength > 0
                            ? PropertyEvaluationState.Temporary
                            : PropertyEvaluationState.Ok;
                        SetFieldDefaultValue(context, currentFieldId, propertyDescription);
                        continue;
                    }

                    bool isTemporary;
                    // A depth of -1 comes from the transient store. Such a value is evaluated as
                    // if it were at the field's own level, and the call reports Transient unless a
                    // state was already set.
                    if (depth < 0)
                    {
                        isTemporary = false;
                        depth = rootPathLength;
                        evaluationState ??= PropertyEvaluationState.Transient;
                    }
                    else
                    {
                        // Example: with a root path of length 3, a value found at depth 1 comes
                        // from an ancestor and is temporary, while depth 3 means the field's own
                        // value.
                        isTemporary = depth < rootPathLength;
                    }

                    // The indirect parameters are kept so the reported EvaluationDependencies can
                    // list them alongside the direct ones.
                    var indirectDependencies = Optional<ConstantList<IndirectInstanceFieldId>>.None;
                    if (evaluableValue is IIndirectFormulaValue indirectFormulaValue)
                    {
                        indirectDependencies = indirectFormulaValue.Parameters;
                        if (!TryGetCachedOrConvertIndirectFormula
                            (
                                currentFieldId,
                                indirectFormulaValue,
                                context,
                                connectionDataAccess,
                                out var convertedFormulaValue
                            ))
                        {
                            // Overwrites any earlier state. The field gets its default value so
                            // that dependents can still be evaluated.
                            evaluationState = PropertyEvaluationState.UnresolvedReferences;
                            evaluationDependencies = new EvaluationDependencies
                            (
                                indirectFormulaValue.Expression,
                                new(indirectFormulaValue.Parameters)
                            );
                            SetFieldDefaultValue(context, currentFieldId, propertyDescription);
                            continue;
                        }

                        evaluableValue = convertedFormulaValue;
                    }

                    // Built from the field's description here. ValueWithDependenciesEvaluate
                    // instead takes ranges from the delegate's source or leaves them empty.
                    var rangeValues = new RangeValues(propertyDescription.RangeValidValues);
                    switch (evaluableValue)
                    {
                        // Must precede the IConstantValue case. The stored instance id is relative
                        // to the context where it was found, so the field's context, cut with
                        // TrimTail(depth), is appended on top of it.
                        case ConstantValue<InstanceId> instanceId:
                            _ = context.Stack.Pop();
                            evaluationState ??= isTemporary
                                ? PropertyEvaluationState.Temporary
                                : PropertyEvaluationState.Ok;
                            context.EvaluatedValues.Add
                            (
                                currentFieldId,
                                new EvaluatedValue
                                (
                                    instanceId.TypedValue.AppendToTop(currentFieldId.FamilyId.ContextId.TrimTail(depth)),
                                    instanceId.ValueType,
                                    rangeValues
                                )
                            );
                            break;
                        case IConstantValue constant:
                            _ = context.Stack.Pop();
                            evaluationState ??= isTemporary
                                ? PropertyEvaluationState.Temporary
                                : PropertyEvaluationState.Ok;
                            context.EvaluatedValues.Add(currentFieldId, new EvaluatedValue(constant.Value, constant.ValueType, rangeValues));
                            break;
                        // On the first visit the dependencies are pushed and the field stays on
                        // the stack. When it is peeked again it is already in Visited, and its
                        // value is computed from the dependencies' results.
                        case IValueWithDependencies valueWithDependencies:
                            {
                                if (context.Visited.Contains(currentFieldId))
                                {
                                    _ = context.Stack.Pop();
                                    // A dependency's missing dependencies are not carried over:
                                    // CheckState would refuse this field's own value for them.
                                    evaluationState = ValueWithDependenciesEvaluate
                                    (
                                        valueWithDependencies,
                                        currentFieldId,
                                        context,
                                        evaluableValue.ValueType,
                                        depth,
                                        indirectDependencies,
                                        out evaluationDependencies
                                    ) ?? (evaluationState == PropertyEvaluationState.MissingDependencies ? null : evaluationState);
                                }
                                else if (!TryAddDependencyInstanceFieldIds(connectionDataAccess, context, currentFieldId, valueWithDependencies, depth))
                                {
                                    // TryAddInstanceFieldId has already cleared the stack, so the
                                    // loop ends. The requested field, not the current one, gets
                                    // the default of T, so the final lookup finds a value.
                                    evaluationState = PropertyEvaluationState.CyclicDependencies;
                                    var typeTarget = typeof(T);
                                    var defaultValue = connectionDataAccess.ReadAccess().GetFieldDefaultValue<T>();
                                    context.EvaluatedValues.Add
                                    (
                                        fieldId,
                                        new EvaluatedValue(defaultValue, typeTarget, rangeValues)
                                    );
                                }

                                // Reached after a first visit as well: if no state exists yet, the
                                // pending evaluation marks the call as Warnings or
                                // TemporaryWithWarnings. Later constants cannot override that
                                // because they use ??=.
                                if (evaluationState is not null)
                                {
                                    continue;
                                }

                                evaluationState = isTemporary ? PropertyEvaluationState.TemporaryWithWarnings : PropertyEvaluationState.Warnings;

                                continue;
                            }

                        default:
                            // Also thrown for any value that is neither a constant nor a value
                            // with dependencies.
                            throw new InvalidOperationException($"Unknown value {evaluableValue}");
                    }
                }

                // The root is processed first and each branch for it sets a state, so null here
                // means an unexpected path.
                ThrowIf.Variable.IsNull(evaluationState);
                // The component-level check runs only when a value with dependencies produced
                // Warnings and the product enables it for some family. It then counts any other
                // evaluated field of the same model as a cycle and returns the default of T.
                if (evaluationState == PropertyEvaluationState.Warnings
                    && NeedToCheckCyclicDependenciesAtComponentLevel(connectionDataAccess, fieldId)
                    && HasCyclicDependenciesAtComponentLevel(fieldId, context))
                {
                    value = connectionDataAccess.ReadAccess().GetFieldDefaultValue<T>();
                    return PropertyEvaluationState.CyclicDependencies;
                }

                // Every path through the loop records the root field, so a miss here is treated as
                // an internal error.
                if (!context.EvaluatedValues.TryGetValue(fieldId, out var evaluatedValue))
                {
                    throw new InvalidOperationException($"Instance field id {fieldId} was not evaluated");
                }

                // The cast throws if the stored value is not a T, for example when a formula's
                // value type differs from the requested type.
                value = (T)evaluatedValue.Value;
                return evaluationState.Value;
            }
            finally
            {
                // Returned even when evaluation throws, so the context is never leaked from the
                // pool.
                _objectPool.Return(context);
            }
        }

        public bool IsInstanceValueOpened(IRepositoryConnectionDataAccess dataAccess, IPropertyDescription propertyDescription, InstanceFieldId fieldId, out int openedDepth)
        {
            ThrowIf.Argument.IsNull(dataAccess);
            ThrowIf.Argument.IsNull(propertyDescription);

            // Starts at the first depth where the data object appears in the context. openedDepth
            // therefore counts from there, not from zero.
            var rootPath = GetActualRootPath(dataAccess, fieldId, out var currentDepth);

            foreach (var ancestorFieldId in rootPath)
            {
                // Stops at the first ancestor that is not opened and reports its depth. If every
                // ancestor is opened, the depth is one past the last checked.
                if (!IsInstanceValueOpenedInCurrentContext(dataAccess, propertyDescription, ancestorFieldId))
                {
                    openedDepth = currentDepth;
                    return false;
                }

                currentDepth++;
            }

            openedDepth = currentDepth;
            return true;
        }

        /// <summary>
        /// Returns the depth where the value was found: -1 for the transient store, an ancestor
        /// depth for an inherited value, and 0 for the empty-context fallback. TryEvaluateInternal
        /// derives temporariness from it.
        /// </summary>
        public bool TryGetInstanceValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId, IPropertyDescription description, [MaybeNullWhen(false)] out T value, out int depth)
        where T : IEvaluableValue
        {
            ThrowIf.Argument.IsNull(connectionDataAccess);
            ThrowIf.Argument.IsNull(description);

            var index = -1;
            var result = default(T)!;
            var emptyContextIsValue = false;
            // The root path is walked from the first appearance depth, and currentDepth advances
            // with each ancestor.
            var rootPath = GetActualRootPath(connectionDataAccess, fieldId, out var currentDepth);
            foreach (var ancestorFieldId in rootPath)
            {
                var isOpened = IsInstanceValueOpenedInCurrentContext(connectionDataAccess, description, ancestorFieldId);
                // A later ancestor with its own value replaces an earlier one, so the last stored
                // value seen before the walk stops wins.
                if (connectionDataAccess.ReadAccess().TryGetCurrentContextInstanceValue(ancestorFieldId, out T ancestorValue))
                {
                    index = currentDepth;
                    result = ancestorValue;
                    // True only when the winning value is stored on the field itself. In that case
                    // the transient store below is not consulted.
                    emptyContextIsValue = fieldId.Equals(ancestorFieldId);
                }

                // The value of a closed ancestor is still taken; the walk only stops going deeper
                // after it.
                if (!isOpened)
                {
                    break;
                }

                currentDepth++;
            }

            // A transient value overrides an inherited one but not one stored on the field itself.
            if (!emptyContextIsValue && connectionDataAccess.TransientReadAccess().TryGetCurrentContextInstanceValue(fieldId, out T currentValue))
            {
                value = currentValue;
                depth = -1;
                return true;
            }

            if (index >= 0)
            {
                depth = index;
                value = result;
                return true;
            }

            // Last resort: looks up the same data field on the family with no context, reported at
            // depth 0.
            if (TryGetValueInEmptyContext(connectionDataAccess, fieldId, out result))
            {
                value = result;
                depth = 0;
                return true;
            }

            value = default;
            depth = 0;
            return false;
        }

        public bool TryCompileFormula(IFormulaValue formulaValue, IRepositoryConnectionDataAccess connectionDataAccess)
        {
            ThrowIf.Argument.IsNull(connectionDataAccess);
            ThrowIf.Argument.IsNull(formulaValue);

            // Compilation uses each dependency's default value, type and range in place of real
            // values, checking only that the expression compiles for these parameter types. The
            // first dependency without a property description makes it return false.
            var builder = new ExpressionParameters.Builder(formulaValue.Dependencies.Count);
            foreach (var dependencyInstanceFieldId in formulaValue.Dependencies)
            {
                if (!TryGetPropertyDescription(connectionDataAccess, dependencyInstanceFieldId, out var description))
                {
                    return false;
                }

                var defaultValue = GetFieldDefaultValue(description);
                builder.Add(defaultValue, description.ValueType, GetRangeValidValues(description));
            }

            // No generated id is passed, unlike ValueWithDependenciesEvaluate, which supplies the
            // root path element's id.
            var evaluationContext = new ExpressionEvaluationContext(builder.MoveToExpressionParameters(), null);
            return _expressionEvaluator.TryCompile(formulaValue.Expression, evaluationContext, formulaValue.ValueType);
        }

        public bool TryGetCurrentContextInstanceValue<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId instanceFieldId, [MaybeNullWhen(false)] out T value)
        where T : IEvaluableValue
        {
            ThrowIf.Argument.IsNull(connectionDataAccess);
            
            return connectionDataAccess.ReadAccess().TryGetCurrentContextInstanceValue(instanceFieldId, out value);
        }

        private bool TryGetCachedOrConvertIndirectFormula
        (
            InstanceFieldId fieldId,
            IIndirectFormulaValue indirectFormulaValue,
            EvaluationContext evaluationContext,
            IRepositoryConnectionDataAccess connectionDataAccess,
            [MaybeNullWhen(false)] out IFormulaValue convertedFormulaValue
        )
        {
            // Conversions are cached per field in the context, so a field revisited within one
            // call is converted only once. The cache's lifetime after the context goes back to the
            // pool depends on the pool policy.
            if (evaluationContext.ConvertedIndirectFormulaValues.TryGetValue(fieldId, out convertedFormulaValue))
            {
                return true;
            }

            if (_formulaValueConverter.TryConvertToFormulaWithDirectDependencies(
                connectionDataAccess,
                fieldId.FamilyId.ProductOfTopInstance(),
                indirectFormulaValue,
                out convertedFormulaValue))
            {
                evaluationContext.ConvertedIndirectFormulaValues.Add(fieldId, convertedFormulaValue);
                return true;
            }

            return false;
        }

        private static bool TryEvaluateParametersByEvaluationContext
        (
            ConstantList<InstanceFieldId> dependencies,
            EvaluationContext evaluationContext,
            [MaybeNullWhen(false)] out ExpressionParameters parameters
        )
        {
            // Parameters are added in dependency order, so the expression sees them positionally.
            // The first dependency without an evaluated value aborts with no parameters.
            var builder = new ExpressionParameters.Builder(dependencies.Count);
            foreach (var instanceFieldId in dependencies)
            {
                if (!evaluationContext.EvaluatedValues.TryGetValue(instanceFieldId, out var value))
                {
                    parameters = null;
                    return false;
                }

                builder.Add(value.Value, value.RealType, value.RangeValues);
            }

            parameters = builder.MoveToExpressionParameters();
            return true;
        }

        private PropertyEvaluationState? ValueWithDependenciesEvaluate
        (
            IValueWithDependencies valueWithDependencies,
            InstanceFieldId fieldId,
            EvaluationContext evaluationContext,
            Type targetType,
            int depth,
            Optional<ConstantList<IndirectInstanceFieldId>> indirectDependencies,
            out EvaluationDependencies evaluationDependencies
        )
        {
            PropertyEvaluationState? evaluationState = default;
            // Must produce the same ids as TryAddDependencyInstanceFieldIds, or the lookups in
            // EvaluatedValues would miss the results just computed.
            var dependencies = GetDependenciesWithAdditionalContext(fieldId, valueWithDependencies, depth);
            object? result = default;
            var rangeValues = Optional<RangeValues>.None;
            var exceptionMessage = string.Empty;

            switch (valueWithDependencies)
            {
                // Copies the result and range of its one dependency. Single throws if there is not
                // exactly one dependency.
                case IDelegateValue:
                    // Used as the expression text of the reported EvaluationDependencies, since a
                    // delegate has no expression of its own.
                    exceptionMessage = "{0}";
                    if (evaluationContext.EvaluatedValues.TryGetValue(dependencies.Single(), out var evaluatedValue))
                    {
                        result = evaluatedValue.Value;
                        rangeValues = evaluatedValue.RangeValues;
                    }
                    else
                    {
                        evaluationState = PropertyEvaluationState.MissingDependencies;
                        result = GetFieldDefaultValue(targetType);
                    }

                    break;
                case IFormulaValue formulaValue:
                    exceptionMessage = formulaValue.Expression;
                    if (!TryEvaluateParametersByEvaluationContext(dependencies, evaluationContext, out var evaluationParameters))
                    {
                        // A dependency without a result, for example one with no property
                        // description that was never pushed, falls back to the target type's
                        // default.
                        evaluationState = PropertyEvaluationState.MissingDependencies;
                        result = GetFieldDefaultValue(targetType);
                    }
                    else
                    {
                        // The expression receives the generated id of the root path element at the
                        // depth where the value was found.
                        var context = new ExpressionEvaluationContext(evaluationParameters, fieldId.FamilyId.GetRootPathElement(depth).GeneratedId);
                        if (!_expressionEvaluator.TryEvaluate(formulaValue.Expression, context, targetType, out result))
                        {
                            result = GetFieldDefaultValue(targetType);
                            evaluationState = PropertyEvaluationState.Error;
                        }
                    }

                    break;
            }

            // Any IValueWithDependencies that is neither a delegate nor a formula leaves the
            // result null, and this throws.
            Guard.ThrowIf.Variable.IsNull(result);
            evaluationContext.EvaluatedValues.Add(fieldId, new EvaluatedValue(result, targetType, rangeValues));
            evaluationDependencies = new EvaluationDependencies
            (
                exceptionMessage,
                indirectDependencies.HasValue
                    ? new(indirectDependencies.Value, dependencies)
                    : new(dependencies)
            );
            return evaluationState;
        }

        private static bool NeedToCheckCyclicDependenciesAtComponentLevel(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId)
        {
            // False when the model's root object is not an IReadOnlyProduct; otherwise true if at
            // least one family sets the flag.
            return connectionDataAccess.TryGetRootObject<IReadOnlyProduct>(fieldId.FamilyId.DataObjectId.ModelId, out var product) &&
                   product.Families.Any(family => family.FamilyDescription.DisallowCyclicDependenciesAtComponentLevel);
        }
        
        private static bool HasCyclicDependenciesAtComponentLevel(InstanceFieldId targetFieldId, EvaluationContext evaluationContext)
        {
            var modelId = targetFieldId.FamilyId.DataObjectId.ModelId;
            // EvaluatedValues holds every field reached during the call, so any dependency, direct
            // or transitive, in the target's own model counts as a component-level cycle.
            foreach (var (instanceFieldId, _) in evaluationContext.EvaluatedValues)
            {
                if (instanceFieldId.Equals(targetFieldId))
                {
                    continue;
                }

                if (instanceFieldId.FamilyId.DataObjectId.ModelId.Equals(modelId))
                {
                    return true;
                }
            }

            return false;
        }

        private void SetFieldDefaultValue
        (
            EvaluationContext evaluationContext,
            InstanceFieldId fieldId,
            IPropertyDescription description
        )
        {
            // Pops the field's stack entry as well. Callers rely on this and continue the loop
            // right after.
            _ = evaluationContext.Stack.Pop();
            var defaultValue = GetFieldDefaultValue(description);
            var rangeValues = new RangeValues(description.RangeValidValues);
            evaluationContext.EvaluatedValues.Add(fieldId, new EvaluatedValue(defaultValue, description.ValueType, rangeValues));
        }

        [MustUseReturnValue]
        private static Optional<RangeValues> GetRangeValidValues(IPropertyDescription description)
        {
            // Yields None for an empty range list, whereas other callers always wrap the list in
            // RangeValues.
            return !description.RangeValidValues.IsEmpty()
                ? new RangeValues(description.RangeValidValues)
                : Optional<RangeValues>.None;
        }

        [MustUseReturnValue]
        private object GetFieldDefaultValue(IPropertyDescription description)
        {
            var type = _typeDefinitionSchema.GetTypeDefinition(description.ValueTypeDefinitionId);
            return type.GetDefaultValue();
        }

        [MustUseReturnValue]
        private object GetFieldDefaultValue(Type type)
        {
            return _typeDefinitionSchema.GetTypeDefinition(type).GetDefaultValue();
        }

        [MustUseReturnValue]
        private static bool TryGetPropertyDescription(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId id, [MaybeNullWhen(false)] out IPropertyDescription description)
        {
            if (connectionDataAccess.TryGetObject(id.FamilyId.AsUntyped(), out IReadOnlyFamily? family))
            {
                return family.FamilyDescription.TryGetPropertyDescription(id.DataFieldId, out description);
            }

            description = null;
            return false;
        }

        private bool TryAddDependencyInstanceFieldIds
        (
            IRepositoryConnectionDataAccess connectionDataAccess,
            EvaluationContext evaluationContext,
            InstanceFieldId currentFieldId,
            IValueWithDependencies valueWithDependencies,
            int depth
        )
        {
            _ = evaluationContext.Visited.Add(currentFieldId);
            // A value found at the field's own level keeps its dependencies as stored. All stops
            // at the first dependency that closes a cycle.
            if (depth == currentFieldId.FamilyId.ContextId.RootPathId.Length)
            {
                return valueWithDependencies.Dependencies.All(item => TryAddInstanceFieldId(connectionDataAccess, evaluationContext, item));
            }

            // For an inherited value, each dependency is rebased onto the field's context cut with
            // TrimTail(depth). Example: a root path of length 3 with the value found at depth 1
            // puts TrimTail(1) on top of every dependency's family id.
            var context = currentFieldId.FamilyId.ContextId.TrimTail(depth);
            foreach (var dependencyFieldId in valueWithDependencies.Dependencies)
            {
                var concreteFieldId = new InstanceFieldId(dependencyFieldId.FamilyId.AppendToTop(context), dependencyFieldId.DataFieldId);
                if (!TryAddInstanceFieldId(connectionDataAccess, evaluationContext, concreteFieldId))
                {
                    return false;
                }
            }

            return true;
        }

        private bool TryAddInstanceFieldId
        (
            IRepositoryConnectionDataAccess connectionDataAccess,
            EvaluationContext evaluationContext,
            InstanceFieldId dependencyFieldId
        )
        {
            // A dependency on the requested field is a cycle back to the start. Clearing the stack
            // ends the loop in TryEvaluateInternal.
            if (evaluationContext.FieldId.Equals(dependencyFieldId))
            {
                evaluationContext.Stack.Clear();
                return false;
            }

            if (evaluationContext.EvaluatedValues.ContainsKey(dependencyFieldId))
            {
                return true;
            }

            // Dependencies without a property description are skipped rather than failing. The
            // dependent later sees them as MissingDependencies.
            if (!TryGetPropertyDescription(connectionDataAccess, dependencyFieldId, out var dependencyDescription))
            {
                return true;
            }

            // Visited but not yet evaluated means the field is still waiting on the stack, so this
            // is a cycle not involving the root. Giving it a default value breaks the cycle, and
            // its stack entry is later dropped without evaluation.
            if (evaluationContext.Visited.Contains(dependencyFieldId))
            {
                var defaultValue = GetFieldDefaultValue(dependencyDescription);
                var rangeValidValues = new RangeValues(dependencyDescription.RangeValidValues);
                evaluationContext.EvaluatedValues.Add
                (
                    dependencyFieldId,
                    new EvaluatedValue(defaultValue, dependencyDescription.ValueType, rangeValidValues)
                );
            }
            else
            {
                evaluationContext.Stack.Push((dependencyFieldId, dependencyDescription));
            }

            return true;
        }

        [MustUseReturnValue]
        private static ConstantList<InstanceFieldId> GetDependenciesWithAdditionalContext
        (
            InstanceFieldId fieldId,
            IValueWithDependencies valueWithDependencies,
            int depth
        )
        {
            if (depth == fieldId.FamilyId.ContextId.RootPathId.Length)
            {
                return valueWithDependencies.Dependencies;
            }

            var additionalContext = fieldId.FamilyId.ContextId.TrimTail(depth);

            // The result has the same count and order as the stored dependencies, which keeps
            // formula parameters aligned with them.
            var builder = ConstantList.CreateBuilder<InstanceFieldId>(valueWithDependencies.Dependencies.Count);
            foreach (var dependencyFieldId in valueWithDependencies.Dependencies)
            {
                builder.Add(new InstanceFieldId(dependencyFieldId.FamilyId.AppendToTop(additionalContext), dependencyFieldId.DataFieldId));
            }

            return builder.MoveToConstant();
        }

        private static bool IsInstanceValueOpenedInCurrentContext(IRepositoryConnectionDataAccess readAccess, IPropertyDescription propertyDescription, InstanceFieldId instanceFieldId)
        {
            // For a field with no context, the lock state alone decides when it is Editable or
            // ReadOnly; every other case is answered by the repository.
            if (instanceFieldId.FamilyId.ContextId.IsEmpty())
            {
                if (propertyDescription.LockState == LockState.Editable)
                {
                    return true;
                }

                if (propertyDescription.LockState == LockState.ReadOnly)
                {
                    return false;
                }
            }

            return readAccess.ReadAccess().IsInstanceValueOpened(instanceFieldId);
        }

        [MustUseReturnValue]
        private static InstanceFieldId.RootPath GetActualRootPath(IRepositoryConnectionDataAccess dataAccess, InstanceFieldId fieldId, out int skippedElements)
        {
            // A non-negative depth means the data object already appears at that depth of its own
            // context. The walk skips the path before it, and the skipped count becomes the
            // starting depth.
            var ancestorIndex = dataAccess.TransientReadAccess().GetFirstAppearanceDepth(fieldId.FamilyId.DataObjectId, fieldId.FamilyId.ContextId);
            var currentRootPath = fieldId.GetRootPath();
            if (ancestorIndex >= 0)
            {
                skippedElements = ancestorIndex;
                return currentRootPath.Skip(ancestorIndex);
            }

            skippedElements = 0;
            return currentRootPath;
        }

        [MustUseReturnValue]
        private static bool TryGetValueInEmptyContext<T>(IRepositoryConnectionDataAccess connectionDataAccess, InstanceFieldId fieldId, [NotNullWhen(true)] out T? value)
        where T : IEvaluableValue
        {
            // The family id is built from the data object alone, so it refers to the same field
            // with no context.
            var lookingForFieldId = new InstanceFieldId(new FamilyId(fieldId.FamilyId.DataObjectId), fieldId.DataFieldId);
            if (connectionDataAccess.ReadAccess().TryGetCurrentContextInstanceValue(lookingForFieldId, out T? newValue))
            {
                value = newValue;
                return true;
            }

            value = default;
            return false;
        }
    }
}
