using System.Linq.Expressions;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// The property instance of a family behind a facade property accessor.
/// </summary>
public interface IPropertyInstanceByAccessorProvider<TFacade>
    where TFacade : IPredefinedFamilyFacade
{
    IPropertyInstance<TProperty> GetPropertyInstance<TProperty>(Expression<Func<TFacade, TProperty>> accessor);
}
