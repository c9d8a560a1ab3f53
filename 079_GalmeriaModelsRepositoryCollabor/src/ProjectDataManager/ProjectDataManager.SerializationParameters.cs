/*
 * Holds a data folder name, a data file name and a long prefix value.
 */
namespace Galmeria.ModelsRepository.CollaborationDataProvider.ProjectDataManager;

internal sealed record ProjectDataManagerSerializationParameters(string DataFolder, string DataFile, long DataPrefix)
{
}
