using Newtonsoft.Json;
using Galmeria.Collections.WriteProtected.Constant.List;
using Guard;
using Galmeria.StructLinq;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// This represents the class corresponding to the serializable DTO of the <see cref="IndirectFormulaValue"/> class. 
/// </summary>
[Serializable]
public sealed class DtoIndirectFormulaValue
{
	/// <summary>
	/// Default-initializes a new instance of the <see cref="DtoIndirectFormulaValue"/> type.
	/// </summary>
	public DtoIndirectFormulaValue()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DtoIndirectFormulaValue"/> type by referred instance ids and expression.
	/// </summary>
	/// <param name="dtoInstanceFieldIds">Referred field identifiers.</param>
	/// <param name="expression">Formula expression.</param>
	public DtoIndirectFormulaValue(ConstantList<IndirectInstanceFieldId> dtoInstanceFieldIds, string expression)
	{
		// A default-constructed ConstantList is rejected before Select runs over it.
		Guard.ThrowIf.Argument.IsStructNotInitialized(dtoInstanceFieldIds.IsValid);
		Guard.ThrowIf.Argument.IsNull(expression);

		Expression  = expression;
		// Each id is converted eagerly into a new List, keeping the source order.
		DtoInstanceIds = dtoInstanceFieldIds.Select(id => id.ToDto()).ToList();
	}

	/// <summary>
	/// Ids of instances referred by formula.
	/// </summary>
	public List<DtoIndirectInstanceFieldId> DtoInstanceIds { get; init; } = new();
	/// <summary>
	/// Expression.
	/// </summary>
	public string Expression { get; init; }
}
