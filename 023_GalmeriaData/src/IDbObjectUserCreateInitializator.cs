/*
 * Declares a single hook that receives a data object to initialize.
 */
namespace Galmeria.Data
{
    public interface IDbObjectUserCreateInitializator
    {
        void Init(IDataObject obj);
    }
}
