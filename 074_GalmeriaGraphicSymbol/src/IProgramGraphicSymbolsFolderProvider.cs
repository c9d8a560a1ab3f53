namespace Galmeria.GraphicSymbol;

/// <summary>
/// The symbol folders shipped with the program (program symbols).
/// </summary>
public interface IProgramGraphicSymbolsFolderProvider : IGraphicSymbolsFoldersProvider
{
}
