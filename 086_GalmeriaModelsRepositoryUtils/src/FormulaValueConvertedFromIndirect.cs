/*
 * An immutable IFormulaValue created when an indirect formula is resolved to direct dependencies,
 * holding the value type, the expression and the resolved parameters.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.Collections.WriteProtected.Constant.List;
using CommonConstant = Galmeria.Collections.WriteProtected.Constant;

namespace Galmeria.ModelsRepository.Utils;

internal sealed class FormulaValueConvertedFromIndirect : IFormulaValue
{
    public FormulaValueConvertedFromIndirect(Type valueType, string expression, ConstantList<InstanceFieldId> parameters)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(parameters.IsValid);
        Guard.ThrowIf.Argument.IsNull(expression);
        Guard.ThrowIf.Argument.IsNull(valueType);

        ValueType = valueType;
        // Interning lets many formula values with the same expression text share one string
        // instance.
        Expression = string.Intern(expression);
        Dependencies = parameters;
    }

    public Type ValueType { get; }

    public string Expression { get; }

    public ConstantList<InstanceFieldId> Dependencies { get; }
}
