/*
 * Abstract base for view descriptions. It rejects null arguments, wraps the RepositoryObjectId in
 * a ViewId for Id, and keeps the given Type as ViewType.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;

public abstract class ViewDescriptionBase : IViewDescription
{
  protected ViewDescriptionBase(RepositoryObjectId id, Type viewType)
  {
    Guard.ThrowIf.Argument.IsNull(id);
    Guard.ThrowIf.Argument.IsNull(viewType);

    Id = new ViewId(id);
    ViewType = viewType;
  }

  public Type ViewType { get; }

  public ViewId Id { get; }
}
