using System.Diagnostics.CodeAnalysis;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.Utils;

/// <summary>
/// Очередь выполнения операций преобразования
/// </summary>
public interface IConcurrentFormulaValueConverter
{
    /// <summary>
    /// Пытается преобразовать косвенное выражение с формулой во формулу 
    /// </summary>
    /// <param name="dataAccess">Объект доступа к данным</param>
    /// <param name="currentModelId">Текущая модель, в свойство которой вычисляется косвенное выражение.
    /// Если формула косвенного выражений ссылается на свойство в той же модели, то выполняется преобразование(если возможно)</param>
    /// <param name="indirectFormulaValue">Обрабатываемое косвенное выражение</param>
    /// <param name="formulaValue">Формула, содержащая прямые выражений для зависимых аргументов из косвенного выражения.Null- если преобразование не выполнено</param>
    /// <returns>Успех преобразования</returns>
    public bool TryConvertToFormulaWithDirectDependencies(IRepositoryConnectionDataAccess dataAccess, ModelId currentModelId, IIndirectFormulaValue indirectFormulaValue, [MaybeNullWhen(false)] out IFormulaValue formulaValue);

    /// <summary>
    /// Преобразует выражение, содержащее формулу с прямыми обращениями во выражение с формулой, содержащей косвенные обращения
    /// </summary>
    /// <param name="readAccess">Объект доступа для чтения</param>
    /// <param name="evaluableValueWithExpression">Преобразуемое выражение</param>
    /// <returns>Преобразованное выражение</returns>
    public IIndirectFormulaValue ConvertToIndirect(IRepositoryReadAccess readAccess, IEvaluableValueWithExpression evaluableValueWithExpression);

    /// <summary>
    /// Преобразует зависимости прямых выражений во зависимости косвенных выражений
    /// </summary>
    /// <param name="readAccess">Объект доступа для чтения</param>
    /// <param name="dependencies">Зависимости прямых выражений</param>
    /// <returns>Зависимости косвенных выражений</returns>
    public ConstantList<IndirectInstanceFieldId> ConvertToIndirect(IRepositoryReadAccess readAccess, ConstantList<InstanceFieldId> dependencies);
}
