using Galmeria.DataEnum;
using Newtonsoft.Json;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;
using Galmeria.Common.StringFormatUtils;
using System.Diagnostics.Contracts;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// This represents the data DTO object of identifier of product instance. 
/// </summary>
[Serializable]
public sealed class DtoInstanceId
{
	/// <summary>
	/// Id of data.
	/// </summary>
	public DtoRepositoryObjectId DataId { get; init; }

	/// <summary>
	/// Result of an instance instantiation in the hierarchy. For example, in SPDS, the id of the manufacturer that produced this product. At the same time, the instance must be the device and the manufacturer must be of the specified category.
	/// </summary>
	public List<DtoRepositoryObjectId> ContextIds { get; init; } = new();
}

/// <summary>
/// The converter is registered for this type pair and only delegates to the ToDto and FromDto
/// extensions.
/// </summary>
[ImplementationFor(typeof(ITypesConverter<InstanceId, DtoInstanceId>))]
[Scaffold]
public sealed class DtoInstanceIdConverter : DtoConverter<InstanceId, DtoInstanceId>
{
	/// <summary>
	/// There is no null check here, unlike FromDto; a null id is passed straight to the extension
	/// method.
	/// </summary>
	public override DtoInstanceId ToDto(InstanceId id)
	{
		return id.ToDto();
	}

	public override InstanceId FromDto(DtoInstanceId dtoObject)
	{
		Guard.ThrowIf.Argument.IsNull(dtoObject);
			
		return dtoObject.FromDto();
	}
}
