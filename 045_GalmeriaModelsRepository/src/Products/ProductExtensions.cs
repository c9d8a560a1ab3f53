/*
 * Helpers on editable products that find or add predefined families and read derived facts. For
 * graphics, the compressible family is preferred over the plain one, and either is exposed through
 * the common base facade. Family addition goes through TryAddPredefinedFamily, and a failed add is
 * turned into an exception. Name and repeater checks are delegated to the read-only product
 * extensions, so both views give the same answers.
 */
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.Collections.WriteProtected;
using Galmeria.Extensions;
using System;

namespace Galmeria.ModelsRepository.Products
{
    public static class ProductExtensions
    {
        /// <summary>
        /// Returns true with the compressible graphic family if present, otherwise with the plain
        /// graphic family. For example, a product holding both yields the compressible one viewed
        /// as IStaticGraphicBase.
        /// </summary>
        public static bool TryGetStaticGraphicsBase(this IProduct product, out ProductPredefinedFamily<IStaticGraphicBase> graphicBase)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // The out value must be assigned on every path. Setting it first leaves it at default
            // when false is returned.
            graphicBase = default;

            if (product.TryGetPredefinedFamily<IStaticGraphicCompressible>(out var compressible))
            {
                graphicBase = compressible.AsPredefined<IStaticGraphicBase>();
                return true;
            }

            if (product.TryGetPredefinedFamily<IStaticGraphic>(out var graphic))
            {
                graphicBase = graphic.AsPredefined<IStaticGraphicBase>();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ensures a categorization family exists and writes the given kind into it. A template
        /// product without categorization is left untouched, with nothing added or set.
        /// </summary>
        public static void SetCategorization(this IProduct product, ProductKind productKind)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            if (!product.TryGetPredefinedFamily<ICategorization>(out var categorization))
            {
                // Template products get no categorization added, so the method returns silently
                // instead of creating one.
                if (product.ContainsPredefinedFamilies<ITemplateProduct>())
                {
                    return;
                }

                // Adding is attempted only after the lookup failed. If the add still reports
                // false, the method throws rather than set a kind on a missing family.
                if (!product.TryAddPredefinedFamily(out categorization))
                {
                    throw new InvalidOperationException("Family ICategorization already added to product");
                }
            }

            // Reached either with the existing family or with the one just added, so the kind is
            // set in both cases.
            categorization.EditableFacade().SetProperty(s => s.ProductKind, productKind);
        }

        public static bool IsRepeater(this IProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            return product.AsReadOnly().IsRepeater();
        }

        /// <summary>Получить или добавить набор свойств по описанию семейства, поддерживающего только такую возможность</summary>
        public static ProductPredefinedFamily<T> GetOrAddFamily<T>(this IProduct product) where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // Returns the existing family if it is found. Otherwise it adds one, and the add's
            // result goes to the invariant guard with the given message.
            if (!product.TryGetPredefinedFamily<T>(out var family))
            {
                Guard.ThrowIf.Invariant.Failed(product.TryAddPredefinedFamily(out family), "Can't add absent single family");
            }

            return family;
        }

        /// <summary>Добавить набор свойств по описанию семейства, поддерживающего единственно возможно добавление, иначе произойдет исключение</summary>
        public static ProductPredefinedFamily<T> AddFamilyOrThrow<T>(this IProduct product) where T : class, IPredefinedFamilyFacade, ISingleFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            // No lookup comes first. Any add that reports false throws InvalidOperationException,
            // so callers use this only where the family must be new.
            if (!product.TryAddPredefinedFamily(out ProductPredefinedFamily<T> family))
            {
                throw new InvalidOperationException("Can't add absent single family");
            }

            return family;
        }
        
        /// <summary>
        /// Uses the read-only view so that editable and read-only products share one naming rule.
        /// </summary>
        public static string GetProductName(this IProduct product)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));

            return product.AsReadOnly().GetProductName();
        }
    }
}
