/*
 * Base for list items that know their owning container and report their own changes to it.
 */
namespace Galmeria.ComplexElemLib {
  public abstract class ListWithOwnerItem<TOwner> : IListWithOwnerItem<TOwner> where TOwner : class {
    public abstract void InvokeChanged();

    public TOwner ListOwner { get; set; }
  }
}
