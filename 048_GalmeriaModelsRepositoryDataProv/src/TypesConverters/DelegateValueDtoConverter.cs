using Galmeria.ModelsRepository.DataProvider.EvaluableFields;

namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> A delegate value is stored as the id of the field it takes its value from. </summary>
    internal sealed class DelegateValueDtoConverter<TItem> : DtoConverter<DelegateValue<TItem>, DtoInstanceFieldId>
    {
        public override DtoInstanceFieldId ToDto(DelegateValue<TItem> objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return objInstance.ValueSource.ToDto();
        }

        public override DelegateValue<TItem> FromDto(DtoInstanceFieldId dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            return new DelegateValue<TItem>(dtoObject.FromDto());
        }
    }
}
