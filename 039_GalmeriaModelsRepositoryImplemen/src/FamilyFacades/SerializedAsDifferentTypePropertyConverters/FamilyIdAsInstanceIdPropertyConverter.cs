/*
 * Converts a FamilyId property stored as an untyped InstanceId: reading wraps the stored id in a
 * FamilyId, and writing takes the untyped id back with AsUntyped.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    [SerializedAsDifferentTypeFamilyFacadePropertyConverter]
    sealed class FamilyIdAsInstanceIdPropertyConverter : SerializedAsDifferentTypeFamilyFacadePropertyConverter<InstanceId, FamilyId>
    {
        public override FamilyId FromSerializedValue(InstanceId value) => new FamilyId(value);

        public override InstanceId ToSerializedValue(FamilyId value) => value.AsUntyped();
    }
}
