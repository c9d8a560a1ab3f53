/*
 * Converts a graphic symbol path to and from its DTO form, which is just the bare path string;
 * both directions reject null input.
 */
using Newtonsoft.Json;
using Galmeria.Common.CodeConventions.Attributes;
using Guard;
using Galmeria.CommonValueObjects;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters;

[ImplementationFor(typeof(ITypesConverter<GraphicSymbolPath, string>))]
[Scaffold]
internal sealed class DtoGraphicSymbolPathConverter : DtoConverter<GraphicSymbolPath, string>
{
	public override string ToDto(GraphicSymbolPath objInstance)
	{
		Guard.ThrowIf.Argument.IsNull(objInstance);

		return objInstance.Path;
	}

	public override GraphicSymbolPath FromDto(string dtoObject)
	{
		Guard.ThrowIf.Argument.IsNull(dtoObject);

		// The string is handed to the GraphicSymbolPath constructor unchanged, with no check here
		// beyond null.
		return new GraphicSymbolPath(dtoObject);
	}
}
