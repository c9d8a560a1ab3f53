/*
 * Extension methods convert an indirect instance field id to its DTO and back. The optional
 * product instance id becomes a nullable DTO field, and the chain of family field identifiers
 * becomes a list in hierarchy order.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Functional;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

internal static class DtoIndirectInstanceFieldIdExtensions
{
	/// <summary>
	/// A missing product instance is stored as a null ProductInstanceId.
	/// </summary>
	public static DtoIndirectInstanceFieldId ToDto(this IndirectInstanceFieldId id)
	{
		// Only the field id chain is checked; an absent product instance is a valid state.
		Guard.ThrowIf.Argument.IsNull(id.FamilyFieldIdChain);

		return new()
		{
			ProductInstanceId = id.ProductInstanceId.HasValue ? id.ProductInstanceId.Value.AsUntyped().ToDto() : null!,
			LinkedFieldIds = id.FamilyFieldIdChain.IdentifiersHierarchy.ToList(identifier => new DtoFamilyFieldIdentifier(identifier))
		};
	}

	public static IndirectInstanceFieldId FromDto(this DtoIndirectInstanceFieldId dto)
	{
		Guard.ThrowIf.Argument.IsNull(dto);
		if (dto.LinkedFieldIds == null)
		{
			throw new DtoWasNotInitException("DtoIndirectInstanceFieldId.LinkedFieldIds");
		}

		// Mirrors ToDto: a null stored id becomes None, and any other value is converted and
		// wrapped.
		var productInstanceId = dto.ProductInstanceId is null
			? Optional<ProductInstanceId>.None
			: new ProductInstanceId(dto.ProductInstanceId.FromDto());

		return new(productInstanceId, new NestedFamilyFieldIdentifier(dto.LinkedFieldIds.ToConstantList(identifier => identifier.ToFamilyFieldIdentifier())));
	}
}
