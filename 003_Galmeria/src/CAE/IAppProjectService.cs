/*
 * Contract for loading data, saving data and creating a default configuration, each given a full
 * path.
 */
namespace Galmeria.CAE
{
    public interface IAppProjectService
    {
        void LoadData(string fullPath);
        void SaveData(string fullPath);
        void CreateDefaultConfiguration(string fullPath);
    }
}
