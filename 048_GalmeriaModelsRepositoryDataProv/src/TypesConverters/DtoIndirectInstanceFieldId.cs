using Newtonsoft.Json;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// LinkedFieldIds starts as an empty list, so a missing collection in the input yields an empty
/// list rather than null; ProductInstanceId has no such default.
/// </summary>
[Serializable]
public sealed class DtoIndirectInstanceFieldId
{
	/// <summary>
	/// Id of instance that has linked fields.
	/// </summary>
	public DtoInstanceId ProductInstanceId { get; init; }
		
	/// <summary>
	/// Identifiers of linked field. First element is an instance on whose linked fields the instance depends, second element is a linked field, third is referred family field. 
	/// </summary>
	public List<DtoFamilyFieldIdentifier> LinkedFieldIds { get; init; } = new();
}

/// <summary>
/// This represents the class provides methods of conversion of <see cref="IndirectInstanceFieldId"/> to its DTO and vice versa. 
/// </summary>
[ImplementationFor(typeof (ITypesConverter<IndirectInstanceFieldId,DtoIndirectInstanceFieldId>))]
[Scaffold]
public sealed class DtoIndirectInstanceFieldIdConverter : DtoConverter<IndirectInstanceFieldId,DtoIndirectInstanceFieldId>
{
	/// <inheritdoc />
	public override DtoIndirectInstanceFieldId ToDto(IndirectInstanceFieldId objInstance) => objInstance.ToDto();

	/// <inheritdoc />
	public override IndirectInstanceFieldId FromDto(DtoIndirectInstanceFieldId dtoObject)
	{
		// Only the DTO itself is checked here; checks on its members are left to the FromDto
		// extension it calls.
		Guard.ThrowIf.Argument.IsNull(dtoObject);
		return dtoObject.FromDto();
	}
}
