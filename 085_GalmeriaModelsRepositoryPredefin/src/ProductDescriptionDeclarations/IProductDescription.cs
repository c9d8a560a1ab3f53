/*
 * Identity contracts for descriptions: products carry a RepositoryObjectId, product instances a
 * ProductInstanceId, and views a ViewId plus the view's Type, while the nested Subscriptions
 * namespace exposes a description's members as a constant list.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Subscriptions;

namespace Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations
{
    public interface IProductDescription
    {
        RepositoryObjectId Id { get; }
    }
    public interface IProductInstanceDescription
    {
        ProductInstanceId Id { get; }
    }
    public interface IViewDescription
    {
        Type ViewType { get; }
        ViewId Id { get; }
    }

    namespace Subscriptions
    {
        public interface IDescriptionInfo
        {
            Galmeria.Collections.WriteProtected.Constant.List.ConstantList<DescriptionMember> Members { get; }
        }
    }
}
