/*
 * Converts a FamilyId property stored as a RepositoryObjectId, rejecting a null stored value when
 * reading.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters
{
    [SerializedAsDifferentTypeFamilyFacadePropertyConverter]
    sealed class FamilyIdAsRepositoryObjectIdPropertyConverter : SerializedAsDifferentTypeFamilyFacadePropertyConverter<RepositoryObjectId, FamilyId>
    {
        public override FamilyId FromSerializedValue(RepositoryObjectId value)
        {
            ThrowIf.Argument.IsNull(value, nameof(value));
            return new FamilyId(value);
        }

        public override RepositoryObjectId ToSerializedValue(FamilyId value)
        {
            // Guards on the id's context with the message "FamilyId has context". Only
            // DataObjectId is returned, so a context on the FamilyId does not reach the stored
            // value.
            ThrowIf.Invariant.Failed(value.IsContextEmpty, "FamilyId has context");
            return value.DataObjectId;
        }
    }
}
