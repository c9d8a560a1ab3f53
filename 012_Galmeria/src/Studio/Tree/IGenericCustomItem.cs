/*
 * A tree composite that wraps a typed object of type T.
 */
namespace Galmeria.Studio.Tree {
    public interface IGenericCustomItem<T>: IItemComposite {
        T Object { get; }
    }
}
