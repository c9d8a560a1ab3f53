namespace Galmeria.GraphicSymbol;

/// <summary>
/// The symbol folders of the open project (model symbols).
/// </summary>
public interface IModelGraphicSymbolsFoldersProvider : IGraphicSymbolsFoldersProvider
{
}
