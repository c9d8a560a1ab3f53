/*
 * Contract with a single parameterless Save method.
 */
namespace Galmeria.CAE
{
    public interface IItemSave
    {
        void Save();
    }
}
