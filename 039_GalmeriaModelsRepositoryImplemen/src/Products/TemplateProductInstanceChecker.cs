/*
 * Decides whether one product may be placed inside another. It refuses when either side contains
 * predefined ITemplateProduct families, with one exception: a destination containing
 * IDwgViewTemplate families may receive a product containing IDwgViewTemplateGraphicalLayout
 * families.
 */
using System.Diagnostics.CodeAnalysis;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.BasicData.DwgViewTemplate;
using Galmeria.ModelsRepository.Implementation.Resources;
using Galmeria.ModelsRepository.Products;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.Products;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class TemplateProductInstanceChecker : IProductInsertionValidator
{
	public bool CanAddProduct(IReadOnlyProduct                              destinationProduct,
	                          IReadOnlyProduct                              newProduct,
	                          [MaybeNullWhen(true)] out string errorDescription)
	{
		Guard.ThrowIf.Argument.IsNull(newProduct, nameof(newProduct));
		Guard.ThrowIf.Argument.IsNull(destinationProduct, nameof(destinationProduct));

		// errorDescription is null on every accepted path and holds the resource message when the
		// product is refused, matching MaybeNullWhen(true).
		if (destinationProduct.ContainsPredefinedFamilies<ITemplateProduct>() || newProduct.ContainsPredefinedFamilies<ITemplateProduct>())
		{
			if (destinationProduct.ContainsPredefinedFamilies<IDwgViewTemplate>() && newProduct.ContainsPredefinedFamilies<IDwgViewTemplateGraphicalLayout>())
			{
				errorDescription = null;
				return true;
			}

			errorDescription = Strings.TemplateComponentsDoNotSupportInstancing;
			return false;
		}

		errorDescription = null;
		return true;
	}
}
