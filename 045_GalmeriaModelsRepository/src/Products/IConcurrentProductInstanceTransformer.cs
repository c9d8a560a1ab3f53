/*
 * Declares how a TransformationMatrix on a product instance is read, set, combined with another
 * matrix and cleared, and how to get the family id, property and instance field id that hold it.
 * The methods that change the matrix take the writable IProductInstance. The getters need only
 * IReadOnlyProductInstance, so they also work through read-only interfaces of an instance.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Products
{
    public interface IConcurrentProductInstanceTransformer
    {
        void SetTransformationMatrix(IProductInstance productInstance, Galmeria.Common.ValueObjects.Common.TransformationMatrix transformationMatrix);

        Galmeria.Common.ValueObjects.Common.TransformationMatrix GetTransformationMatrix(IReadOnlyProductInstance productInstance);

        FamilyId GetTransformationFamilyId(IReadOnlyProductInstance productInstance);

        IReadOnlyPropertyInstance<Galmeria.Common.ValueObjects.Common.TransformationMatrix> GetTransformationProperty(IReadOnlyProductInstance productInstance);

        InstanceFieldId GetTransformationInstanceFieldId(IReadOnlyProductInstance productInstance);

        void TransformBy(IProductInstance productInstance, Galmeria.Common.ValueObjects.Common.TransformationMatrix matrix);

        void ClearTransformationMatrix(IProductInstance productInstance);
    }
}
