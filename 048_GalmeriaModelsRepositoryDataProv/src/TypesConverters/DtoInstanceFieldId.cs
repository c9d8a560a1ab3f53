/*
 * Converts an instance field id to a serializable DTO holding the instance id and the field id,
 * and back again. FromDto rejects a null DTO and names whichever member is missing in the
 * DtoWasNotInitException it throws.
 */
using Newtonsoft.Json;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoInstanceFieldId
{
	/// <summary>
	/// Id of instance.
	/// </summary>
	public DtoInstanceId InstanceId { get; init; }
		
	/// <summary>
	/// Id of field in family data.
	/// </summary>
	public DtoDataValueFieldId FieldId { get; init; }
}

internal static class DtoInstanceFieldIdExtensions
{
	public static DtoInstanceFieldId ToDto(this InstanceFieldId id)
	{
		return new()
		{
			InstanceId = id.FamilyId.AsUntyped().ToDto(),
			FieldId = new(id.DataFieldId)
		};
	}

	public static InstanceFieldId FromDto(this DtoInstanceFieldId dto)
	{
		Guard.ThrowIf.Argument.IsNull(dto);
		if(dto.InstanceId == null)
		{
			throw new DtoWasNotInitException("DtoInstanceFieldId.InstanceId");
		}
		if(dto.FieldId == null)
		{
			throw new DtoWasNotInitException("DtoInstanceFieldId.FieldId");
		}
			
		// The inner new(...) wraps the id read back from InstanceId, the counterpart of the
		// AsUntyped call made in ToDto.
		return new(new(dto.InstanceId.FromDto()), dto.FieldId.ToDataValueFieldId());
	}
}
