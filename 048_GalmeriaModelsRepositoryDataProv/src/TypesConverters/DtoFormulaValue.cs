using Newtonsoft.Json;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;
using Galmeria.StructLinq;
using Galmeria.StructLinq.Enumerators;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// This represents the class corresponding to the serializable DTO of the <see cref="FormulaValue"/> class. 
/// </summary>
[Serializable]
public sealed class DtoFormulaValue
{
	/// <summary>
	/// Default-initializes a new instance of the <see cref="DtoFormulaValue"/> type.
	/// </summary>
	public DtoFormulaValue()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="DtoFormulaValue"/> type by referred instance ids and expression.
	/// </summary>
	/// <param name="instanceFieldIds">Referred field identifiers.</param>
	/// <param name="expression">Formula expression.</param>
	public DtoFormulaValue(ConstantList<InstanceFieldId> instanceFieldIds, string expression)
	{
		// A default-constructed ConstantList is rejected before Select runs over it.
		Guard.ThrowIf.Argument.IsStructNotInitialized(instanceFieldIds.IsValid);
		Guard.ThrowIf.Argument.IsNull(expression);

		// Each id is converted eagerly into a new List, so the DTO holds its own copy with the
		// source order kept.
		DtoInstanceFieldIds = instanceFieldIds.Select(id => id.ToDto()).ToList();
		Expression          = expression;
	}

	/// <summary>
	/// Ids of instances referred by formula.
	/// </summary>
	public List<DtoInstanceFieldId> DtoInstanceFieldIds { get; set; } = new();
	/// <summary>
	/// Expression.
	/// </summary>
	public string Expression { get; set; }
}
