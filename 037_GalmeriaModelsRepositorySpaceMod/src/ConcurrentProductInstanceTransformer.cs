using System;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.BasicData;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.Products;
using Galmeria.ModelsRepository.Services;

namespace Galmeria.ModelsRepository.SpaceModel
{
    /// <summary>
    /// The placement of a product instance is the transformation of its model in space
    /// (<see cref="ISpaceGraphicModel"/>), read and written in the instance's own context.
    /// An instance whose product has no model in space stands where its owner stands.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public sealed class ConcurrentProductInstanceTransformer : IConcurrentProductInstanceTransformer
    {
        private readonly DataValueFieldId _transformationFieldId;
        private readonly IConcurrentClearPropertyInstanceValueService _clearPropertyInstanceValueService;

        public ConcurrentProductInstanceTransformer(IConcurrentFamilyFacadeFieldIdProvider fieldIdProvider, IConcurrentClearPropertyInstanceValueService clearPropertyInstanceValueService)
        {
            if (fieldIdProvider is null)
                throw new ArgumentNullException(nameof(fieldIdProvider));
            _clearPropertyInstanceValueService = clearPropertyInstanceValueService ?? throw new ArgumentNullException(nameof(clearPropertyInstanceValueService));
            _transformationFieldId = fieldIdProvider.FromPredefinedFacade((ISpaceGraphicModel model) => model.Transformation);
        }

        public void SetTransformationMatrix(IProductInstance productInstance, TransformationMatrix transformationMatrix)
        {
            if (transformationMatrix is null)
                throw new ArgumentNullException(nameof(transformationMatrix));

            // The placement is computed, never open on the product: the instance's value is read only
            // once the product's field (and each enclosing context's) is opened for it.
            var property = GetFamily(productInstance).AsRepositoryObject().GetProperty<TransformationMatrix>(_transformationFieldId);
            property.UnlockAcrossAllPreviousContexts();
            property.SetValueIgnoringLock(transformationMatrix);
        }

        public TransformationMatrix GetTransformationMatrix(IReadOnlyProductInstance productInstance)
        {
            if (productInstance is null)
                throw new ArgumentNullException(nameof(productInstance));

            return productInstance.TryGetPredefinedFacade<ISpaceGraphicModel>(out var model) ? model.Transformation : TransformationMatrix.Identity;
        }

        public FamilyId GetTransformationFamilyId(IReadOnlyProductInstance productInstance)
        {
            if (productInstance is null)
                throw new ArgumentNullException(nameof(productInstance));

            return productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().Id;
        }

        public IReadOnlyPropertyInstance<TransformationMatrix> GetTransformationProperty(IReadOnlyProductInstance productInstance)
        {
            if (productInstance is null)
                throw new ArgumentNullException(nameof(productInstance));

            return productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>().GetProperty<TransformationMatrix>(_transformationFieldId);
        }

        public InstanceFieldId GetTransformationInstanceFieldId(IReadOnlyProductInstance productInstance) =>
            new InstanceFieldId(GetTransformationFamilyId(productInstance), _transformationFieldId);

        public void TransformBy(IProductInstance productInstance, TransformationMatrix matrix)
        {
            if (productInstance is null)
                throw new ArgumentNullException(nameof(productInstance));
            if (matrix is null)
                throw new ArgumentNullException(nameof(matrix));

            // A product of matrices applies the right one first: the current placement, then the
            // given matrix.
            SetTransformationMatrix(productInstance, matrix * GetTransformationMatrix(productInstance.AsReadOnly()));
        }

        /// <summary>
        /// Drops the instance's own value, so the instance takes the placement of its product again.
        /// </summary>
        public void ClearTransformationMatrix(IProductInstance productInstance) =>
            _clearPropertyInstanceValueService.ClearPropertyInstanceValue(GetFamily(productInstance).AsRepositoryObject(), _transformationFieldId);

        private static Galmeria.ModelsRepository.PredefinedFamilies.ProductInstancePredefinedFamily<ISpaceGraphicModel> GetFamily(IProductInstance productInstance)
        {
            if (productInstance is null)
                throw new ArgumentNullException(nameof(productInstance));

            return productInstance.GetPredefinedFamilyOrThrow<ISpaceGraphicModel>();
        }
    }
}
