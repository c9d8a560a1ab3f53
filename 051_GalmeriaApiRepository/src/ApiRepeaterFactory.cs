/*
 * Finds, creates or lists repeater products for a product that carries static graphics, and hands
 * the lookup and creation to a repeater provider. Newly created repeaters are then configured:
 * their repeat-along-axis family gets the distance between elements, and mesh cutting is set up on
 * the first nested instance along the repeater's axis family. A repeater that already existed is
 * returned unchanged. Both collaborators are resolved once per factory instance, when its fields
 * are initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galmeria.Api.Repository.Components;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;
using Galmeria.Repeater;
using Galmeria.Repeater.GraphicCutting;
using Guard;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.Api.Repository
{
    public sealed class ApiRepeaterFactory
    {
        private delegate IProduct FindOrCreateRepeaterDelegate(IRepeaterProvider repeaterProvider, RepositoryWriteAccess access, IProduct repetitiveProduct, out bool newRepeaterCreated);


        /// <summary>
        /// Passed as the segment flag to the provider in both FindOrCreateRepeater and
        /// CreateRepeater.
        /// </summary>
        private const bool TreatRepetitiveProductAsSegment = true;

        private readonly IRepeaterProvider _repeaterProvider = ApplicationScope.Instance.Resolve<IRepeaterProvider>();
        private readonly IConcurrentMeshCuttingConfigurator _meshCuttingConfigurator = ApplicationScope.Instance.Resolve<IConcurrentMeshCuttingConfigurator>();

        public IProduct FindOrCreateRepeater(RepositoryWriteAccess access, IProduct repetitiveGraphicsProduct, Length distanceBetweenElements, out bool newRepeaterCreated)
        {
            Guard.ThrowIf.Argument.IsNull(repetitiveGraphicsProduct, nameof(repetitiveGraphicsProduct));
            Guard.ThrowIf.Argument.IsNull(distanceBetweenElements, nameof(distanceBetweenElements));
            // The precondition runs before the provider is called, so a product without static
            // graphics throws and nothing is found or created.
            ThrowIfDoesNotContainStaticGraphics(repetitiveGraphicsProduct);

            var repeaterProduct = _repeaterProvider.FindOrCreateRepeater(access, repetitiveGraphicsProduct, TreatRepetitiveProductAsSegment, out newRepeaterCreated);

            // An existing repeater skips ConfigureRepeater, so its distance is left as it was; if
            // a second call with 200 finds the repeater that a call with 100 created, the distance
            // stays 100.
            if (!newRepeaterCreated)
                return repeaterProduct;

            ConfigureRepeater(repeaterProduct, distanceBetweenElements);

            return repeaterProduct;
        }

        public IProduct CreateRepeater(RepositoryWriteAccess access, IProduct repetitiveGraphicsProduct, Length distanceBetweenElements)
        {
            Guard.ThrowIf.Argument.IsNull(repetitiveGraphicsProduct, nameof(repetitiveGraphicsProduct));
            Guard.ThrowIf.Argument.IsNull(distanceBetweenElements, nameof(distanceBetweenElements));
            ThrowIfDoesNotContainStaticGraphics(repetitiveGraphicsProduct);

            var repeaterProduct = _repeaterProvider.CreateRepeater(access, repetitiveGraphicsProduct, TreatRepetitiveProductAsSegment);

            ConfigureRepeater(repeaterProduct, distanceBetweenElements);

            return repeaterProduct;
        }

        /// <summary>
        /// Unlike the two creating methods, this lookup does not require static graphics on the
        /// product.
        /// </summary>
        public IEnumerable<IProduct> FindRepeaters(RepositoryWriteAccess access, IProduct repetitiveGraphicsProduct)
        {
            Guard.ThrowIf.Argument.IsNull(repetitiveGraphicsProduct, nameof(repetitiveGraphicsProduct));

            return _repeaterProvider.FindRepeaters(access, repetitiveGraphicsProduct);
        }

        private void ConfigureRepeater(IProduct repeater, Length distanceBetweenElements)
        {
            // Throws if the repeater lacks the parameters family; the distance is written before
            // TryConfigure receives this same family.
            var elementRepeatParametersFamily = repeater.GetPredefinedFamilyOrThrow<IRepeatAlongAxisParameters>();
            elementRepeatParametersFamily.EditableFacade().SetProperty(p => p.DistanceBetweenElements, distanceBetweenElements);

            // Configure mesh cutting
            var repetitiveComponentInstance = repeater.NestedInstances.First();
            // The axis family is also required, and First above throws if the repeater has no
            // nested instances.
            var segmentAxisFamily = repeater.GetPredefinedFamilyOrThrow<IAxis>();

            // A failed configuration becomes an InvalidOperationException carrying the
            // configurator's message; the distance already written is not reset here.
            if (!_meshCuttingConfigurator.TryConfigure(repetitiveComponentInstance, segmentAxisFamily, elementRepeatParametersFamily, out var errorMessage))
            {
                throw new InvalidOperationException(errorMessage);
            }
        }

        private static void ThrowIfDoesNotContainStaticGraphics(IProduct repetitiveGraphicsProduct)
        {
            // Only the success flag of TryGetStaticGraphicsBase is used; the graphics it returns
            // are discarded.
            Guard.ThrowIf.Precondition.Failed(repetitiveGraphicsProduct.TryGetStaticGraphicsBase(out _), "Repetitive product does not contain static graphics");
        }
    }
}
