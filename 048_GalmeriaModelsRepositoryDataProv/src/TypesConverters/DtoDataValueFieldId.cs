/*
 * Carries a data value field id as text and turns it back into an id, failing with the property's
 * name when the text is null.
 */
namespace Galmeria.ModelsRepository.DataProvider.TypesConverters
{
    /// <summary> DTO of a value field id: its text. </summary>
    [Serializable]
    public sealed class DtoDataValueFieldId
    {
        public DtoDataValueFieldId()
        {
        }

        public DtoDataValueFieldId(DataValueFieldId fieldId)
        {
            Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));

            FieldId = (string)fieldId;
        }

        /// <summary>
        /// Starts empty, so only an explicit null assignment, such as one a deserializer makes,
        /// trips the check below.
        /// </summary>
        public string FieldId { get; set; } = string.Empty;

        public DataValueFieldId ToDataValueFieldId()
        {
            if (FieldId is null)
            {
                throw new DtoWasNotInitException($"{nameof(DtoDataValueFieldId)}.{nameof(FieldId)}");
            }

            return new DataValueFieldId(FieldId);
        }
    }
}
