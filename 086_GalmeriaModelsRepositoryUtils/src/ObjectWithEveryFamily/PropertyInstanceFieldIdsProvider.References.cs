namespace Galmeria.ModelsRepository.Utils.ObjectWithEveryFamily
{
    using Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily;
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.PredefinedFamilies;

    internal sealed partial class PropertyInstanceFieldIdsProvider
    {
        /// <summary>
        /// A property referring to a product instance leads on to that instance; other references are
        /// kept as their field id without an object to follow.
        /// </summary>
        private ValueWithReferenceObject GetValueWithReferenceObject(object? value, InstanceFieldId instanceFieldId, ReferencedObjectType referencedObjectType)
            => referencedObjectType == ReferencedObjectType.ProductInstance && value is InstanceId referenceInstanceId
                ? GetValueWithReferenceProductInstance(instanceFieldId, referenceInstanceId)
                : new ValueWithReferenceObject(instanceFieldId, null);
    }
}
