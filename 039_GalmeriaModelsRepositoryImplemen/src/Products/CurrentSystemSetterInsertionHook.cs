/*
 * When a product instance is added through a view, passes the instance and the view's family
 * composition to CurrentSystemHelper.ApplySystemFromSource, which sets the instance's system from
 * that source.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Utils;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ModelsRepository.Implementation.Products;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class CurrentSystemSetterInsertionHook : IProductInsertionHook
{
    public void OnProductAdding(IProductInstance productInstance, IProductView productView)
    {
        Guard.ThrowIf.Argument.IsNull(productView);
        Guard.ThrowIf.Argument.IsNull(productInstance);

        CurrentSystemHelper.ApplySystemFromSource(productInstance, productView.AsFamilyComposition());
    }
}
