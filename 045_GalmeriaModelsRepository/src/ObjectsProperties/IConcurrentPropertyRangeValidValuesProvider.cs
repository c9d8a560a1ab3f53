/*
 * Stores RangeValues by InstanceFieldId but looks them up from a whole property instance.
 */
namespace Galmeria.ModelsRepository.ObjectsProperties
{
    using CommonValueObjects;
    using DataProvider;

    public interface IConcurrentPropertyRangeValidValuesProvider
    {
        RangeValues GetRangeValidValues(IReadOnlyPropertyInstance propertyInstance);

        void SetRangeValidValues(InstanceFieldId fieldId, RangeValues values);
    }
}
