/*
 * Contract writing a model, passed as a string, to a file path.
 */
namespace Galmeria.RbimExchange.Export.Services.Interfaces
{
    public interface IModelToFileSaver
    {
        void Save(string model, string filePath);
    }
}
