/*
 * A type-keyed lookup for services, restricted to IRevitService implementations.
 */
namespace Galmeria.RBim.RPlatform.Application
{
    public interface IRevitServices
    {
        T GetService<T>() where T : IRevitService;
    }
}
