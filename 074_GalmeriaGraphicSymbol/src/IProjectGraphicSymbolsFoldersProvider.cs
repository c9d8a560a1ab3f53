/*
 * Maps a project location to a graphic symbols folder path string.
 */
using Galmeria.Core.Container.ProjectScope;

namespace Galmeria.GraphicSymbol;

public interface IProjectGraphicSymbolsFoldersProvider
{
    string Provide(IProjectLocation projectLocation);
}
