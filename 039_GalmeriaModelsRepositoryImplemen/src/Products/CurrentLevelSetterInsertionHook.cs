/*
 * Sets the current level of a newly added product instance from the view it is added through. If
 * the view has no current-level facade, or that facade holds the empty instance id, the instance's
 * level is cleared instead. Both branches write through a facade that ignores locks, and the class
 * is registered per request.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData.Levels;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Implementation.Products;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CurrentLevelSetterInsertionHook : IProductInsertionHook
{
    public void OnProductAdding(IProductInstance productInstance, IProductView productView)
    {
        Guard.ThrowIf.Argument.IsNull(productView);
        Guard.ThrowIf.Argument.IsNull(productInstance);

        // A view without the facade and a view whose level is InstanceId.Empty are handled the
        // same way.
        if (!productView.TryGetPredefinedFacade<IViewCurrentLevel>(out var viewCurrentLevel) || viewCurrentLevel.LevelId.Equals(InstanceId.Empty))
        {
            // Устанавливаем пустой идентификатор, чтобы не случалось так, чтобы новый продукт
            // на чертеже оказывался на том же уровне, что и чертеж, из какого этот продукт был скопирован
            productInstance
            .GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>()
            .EditableFacadeWithLockIgnoring()
            .ClearValue(l => l.LevelId);

            return;
        }

        // This takes the same family access path as the clearing branch, so both outcomes write
        // the same LevelId property.
        productInstance
        .GetTransientFamilyEvenIfNotAttached<IProductCurrentLevel>()
        .EditableFacadeWithLockIgnoring()
        .SetProperty(
        l => l.LevelId,
        viewCurrentLevel.LevelId);
    }
}
