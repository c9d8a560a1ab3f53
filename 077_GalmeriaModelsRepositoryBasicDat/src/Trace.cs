using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.BasicData;

/// <summary>Represents trace of some instance of a product.</summary>
/// <param name="Id"> Id of trace product instance. </param>
/// <param name="Geometry"> Trace geometry. </param>
public sealed record TraceInstanceDescription(ProductInstanceId Id, TraceGeometry Geometry){
	/// <summary>
	/// True whenever the instance id carries a non-empty context id; the emptiness check is
	/// delegated to IsEmpty on ContextId, so its rules decide nesting.
	/// </summary>
	public bool NestedTrace => !Id.ContextId.IsEmpty();
}

/// <summary>Represents trace of a product.</summary>
/// <param name="Id"> Id of trace product. </param>
/// <param name="Geometry"> Trace geometry. </param>
public sealed record TraceProductDescription (ProductId Id, TraceGeometry Geometry);
