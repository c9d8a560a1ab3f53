/*
 * Contract with one query, Activated, answering with a bool.
 */
namespace Galmeria.Core.Container
{
    public interface IActivate
    {
        bool Activated();
    }
}
