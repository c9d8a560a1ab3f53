using Newtonsoft.Json;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

/// <summary>
/// This represents the DTO class for <see cref="IncutPoint"/>
/// </summary>
[Serializable]
public sealed class DtoIncutPoint
{
	/// <summary>
	/// Id of the instance that connection point belongs to.
	/// </summary>
	public DtoInstanceId InstanceId { get; init; }
	/// <summary>
	/// Position of the connection point. 
	/// </summary>
	public DtoPosition3D Position { get; init; }
}

[ImplementationFor(typeof(ITypesConverter<IncutPoint, DtoIncutPoint>))]
[Scaffold]
internal sealed class DtoIncutPointConverter : DtoConverter<IncutPoint, DtoIncutPoint>
{
	/// <summary>
	/// There is no null check here; a null point fails with NullReferenceException on the first
	/// member access.
	/// </summary>
	public override DtoIncutPoint ToDto(IncutPoint point)
	{
		return new()
		{
			InstanceId = point.ConnectionId.AsUntyped().ToDto(),
			Position = new(point.Position)
		};
	}

	public override IncutPoint FromDto(DtoIncutPoint dtoObject)
	{
		Guard.ThrowIf.Argument.IsNull(dtoObject);
		// Both members are reference types and stay null when missing from the serialized input,
		// so each is checked and named in the exception.
		if (dtoObject.InstanceId == null)
		{
			throw new DtoWasNotInitException("DtoIncutPoint.InstanceId");
		}

		if (dtoObject.Position == null)
		{
			throw new DtoWasNotInitException("DtoIncutPoint.Position");
		}

		// The untyped id is wrapped back into ProductInstanceId, reversing the AsUntyped call in
		// ToDto.
		return new(new ProductInstanceId(dtoObject.InstanceId.FromDto()), dtoObject.Position.ToPosition());
	}
}
