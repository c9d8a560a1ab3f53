/*
 * Maps a filter condition to a serializable DTO and back. The reference value goes through the
 * typed-object converter passed in, and the comparison operator goes through an enum converter
 * that stores the operator's data-enum id as an int. The same converter handles both directions,
 * so the id written by ToDto is the one FromDto expects.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> DTO of a filter condition: the reference value and the operator's data-enum id. </summary>
    [Serializable]
    public sealed class DtoDwgViewTemplatePropertyFilterCondition
    {
        /// <summary>
        /// Initialized to an empty DtoTypedObject; FromDto still checks it for null, since the
        /// public setter allows null.
        /// </summary>
        public DtoTypedObject ReferenceValue { get; set; } = new();

        public int Operator { get; set; }
    }

    internal sealed class DtoDwgViewTemplatePropertyFilterConditionConverter
        : DtoConverter<DwgViewTemplatePropertyFilterCondition, DtoDwgViewTemplatePropertyFilterCondition>
    {
        private readonly DtoTypedObjectConverter _typedObjectConverter;
        private readonly DtoEnumConverter<ComparisonOperator> _operatorConverter = new();

        public DtoDwgViewTemplatePropertyFilterConditionConverter(DtoTypedObjectConverter typedObjectConverter)
        {
            Guard.ThrowIf.Argument.IsNull(typedObjectConverter, nameof(typedObjectConverter));

            _typedObjectConverter = typedObjectConverter;
        }

        public override DtoDwgViewTemplatePropertyFilterCondition ToDto(DwgViewTemplatePropertyFilterCondition objInstance)
        {
            Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));

            return new DtoDwgViewTemplatePropertyFilterCondition
            {
                ReferenceValue = _typedObjectConverter.ToDto(objInstance.ReferenceValue),
                Operator = _operatorConverter.ToDto(objInstance.Operator)
            };
        }

        public override DwgViewTemplatePropertyFilterCondition FromDto(DtoDwgViewTemplatePropertyFilterCondition dtoObject)
        {
            Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));

            // A null reference value is reported with the property path as the message instead of
            // being handed to the typed-object converter.
            if (dtoObject.ReferenceValue is null)
            {
                throw new DtoWasNotInitException(
                    $"{nameof(DtoDwgViewTemplatePropertyFilterCondition)}.{nameof(DtoDwgViewTemplatePropertyFilterCondition.ReferenceValue)}");
            }

            return new DwgViewTemplatePropertyFilterCondition(
                _typedObjectConverter.FromDto(dtoObject.ReferenceValue),
                _operatorConverter.FromDto(dtoObject.Operator));
        }
    }
}
