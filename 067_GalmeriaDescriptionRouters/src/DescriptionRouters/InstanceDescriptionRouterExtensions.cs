/*
 * Reduces instance router data that pairs an id-keyed dictionary with an instance description to
 * the dictionary value for that instance's Id, dropping unmatched instances.
 */
using Galmeria.DescriptionRouters.DescriptionRouters;
using Guard;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations;
using Galmeria.Collections.WriteProtected.Constant.Dictionary;

namespace Galmeria.DescriptionRouters.DescriptionRouters;

public static class InstanceDescriptionRouterExtensions
{
    public static IInstanceDescriptionRouter<TData>
        SelectMatchingInstanceDataById<TData, TInstanceDescription>(
            this IInstanceDescriptionRouter<(ConstantDictionary<ProductInstanceId, TData>, TInstanceDescription)> productItemDescriptionRouter)
        where TInstanceDescription : IProductInstanceDescription
    {
        Guard.ThrowIf.Argument
            .IsNull(productItemDescriptionRouter, nameof(productItemDescriptionRouter));

        // Example: with dictionary {A→x}, an instance with Id A gives (true, x), passes the Where,
        // then becomes x; Id B gives false in Item1 and is dropped.
        return productItemDescriptionRouter.SelectLightweight(data =>
            {
                // The tuple evaluates left to right, so TryGetValue fills selected before it is
                // read.
                return (data.Item1.TryGetValue(data.Item2.Id, out var selected), selected);
            })
            .WhereLightweight(data => data.Item1)
            .SelectLightweight(data => data.Item2);
    }
}
