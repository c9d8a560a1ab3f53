using System;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.ObjectsProperties;

/// <summary>
/// Средство копирования значений из <see cref="IReadOnlyPropertyInstance"/> в 
/// <see cref="IPropertyInstance"/>.
/// </summary>
public static class PropertyInstanceCopier
{
 #region Methods (4)

    /// <summary>
    /// Пытается скопировать блокировку редактирования из одного свойства в другое.
    /// </summary>
    /// <param name="copyFrom">Свойство-источник.</param>
    /// <param name="copyTo">Свойство-получатель.</param>
    /// <returns>
    /// Признак того, что блокировка свойства назначена. Если назначить ничего не получилось,
    /// то <see langword="false"/>.
    /// </returns>
    public static bool TryCopyLockState(IReadOnlyPropertyInstance copyFrom, IPropertyInstance copyTo)
    {
        Guard.ThrowIf.Argument.IsNull(copyFrom);
        Guard.ThrowIf.Argument.IsNull(copyTo);
        // When the target's unlock flag cannot be edited, nothing is written and the caller gets
        // false. The target keeps its previous lock state.
        if (!copyTo.IsUnlockEditable)
        {
            return false;
        }

        copyTo.SetUnlock(copyFrom.IsUnlocked);
        return true;
    }

    /// <summary>
    /// Пытается скопировать значение из одного свойства в другое.
    /// </summary>
    /// <param name="copyFrom">Свойство-источник.</param>
    /// <param name="copyTo">Свойство-получатель.</param>
    /// <returns>
    /// Признак того, что значение свойства назначено. Если назначить ничего не получилось,
    /// то <see langword="false"/>.
    /// </returns>
    public static bool TryCopyValue(IReadOnlyPropertyInstance copyFrom, IPropertyInstance copyTo)
    {
        Guard.ThrowIf.Argument.IsNull(copyFrom);
        Guard.ThrowIf.Argument.IsNull(copyTo);
        // This check runs before Evaluate, so a non-editable target never triggers evaluation of
        // the source.
        if (!copyTo.IsEditable)
        {
            return false;
        }

        var propertyValue = copyFrom.Evaluate();
        // A formula is copied as a formula, not as its computed result, so the target keeps
        // tracking the same dependencies.
        switch (propertyValue.EvaluationState)
        {
            case PropertyEvaluationState.Constant:
            case PropertyEvaluationState.ConstantInherit:
            case PropertyEvaluationState.TransientlyCalculated:
            {
                copyTo.SetUntypedValue(propertyValue.Value);
                break;
            }
            case PropertyEvaluationState.Function:
            case PropertyEvaluationState.FunctionInherit:
            {
                var dependencies = propertyValue.EvaluationDependencies;
                // A formula state must carry dependencies. If they are absent, this throws instead
                // of writing a formula with no inputs.
                Guard.ThrowIf.Variable.IsNull(dependencies);
                // Indirect dependencies are tried first. Failing that, direct ones are required,
                // and GetDirectDependenciesOrThrow throws if none are available.
                if (dependencies.ActualDependencies.TryGetIndirectDependencies(out var indirectDependencies))
                {
                    copyTo.SetValueIndirectFormula(indirectDependencies, dependencies.Expression);
                }
                else
                {
                    var directDependencies = dependencies.ActualDependencies.GetDirectDependenciesOrThrow(false);
                    copyTo.SetValueFormula(directDependencies, dependencies.Expression);
                }
                break;
            }
            // On any evaluation error nothing is copied, false is returned, and the target keeps
            // its old value.
            case PropertyEvaluationState.CyclicDependency:
            case PropertyEvaluationState.CalculationError:
            case PropertyEvaluationState.DependenciesMissing:
            case PropertyEvaluationState.IndirectDependenciesMissing:
                return false;
            default:
                // Any state not listed above throws, so a new PropertyEvaluationState member must
                // be given a case here.
                throw new ArgumentOutOfRangeException(nameof(propertyValue.EvaluationState),
                    propertyValue.Value, default(string));
        }

        return true;
    }

    /// <summary>
    /// Пытается задать значение свойства.
    /// </summary>
    /// <typeparam name="TValue">Тип значения свойства.</typeparam>
    /// <param name="copyTo">Свойство, которому необходимо задать значение.</param>
    /// <param name="value">Значение.</param>
    public static bool TrySetValue<TValue>(IPropertyInstance<TValue> copyTo, TValue value)
    {
        // A null value is rejected, so this method cannot be used to clear a property.
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(copyTo);
        if (!copyTo.IsEditable)
        {
            return false;
        }

        // Editability is the only check made before the untyped setter is called.
        copyTo.SetUntypedValue(value);
        return true;
    }

    /// <summary>
    /// Пытается скопировать состояние блокировки свойства.
    /// </summary>
    /// <param name="copyTo">Назначаемое свойство.</param>
    /// <param name="lockState">Состояние блокировки.</param>
    /// <returns>
    /// Признак того, что состояние блокировки назначено. Если назначить ничего не получилось,
    /// то <see langword="false"/>.
    /// </returns>
    public static bool TrySetLockState(IPropertyInstance copyTo, bool lockState)
    {
        Guard.ThrowIf.Argument.IsNull(copyTo);
        if (!copyTo.IsUnlockEditable)
        {
            return false;
        }

        copyTo.SetUnlock(lockState);
        return true;
    }

 #endregion Methods
}
