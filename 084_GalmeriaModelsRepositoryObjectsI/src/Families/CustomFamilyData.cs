/*
 * Holds the typed fields of a custom family record. On top of what FamilyData declares, the
 * constructor registers one reference field that points to a custom family description. The field
 * is keyed by its field id and is copied through the concurrent cloner for read-only descriptions.
 */
using Galmeria.ModelsRepository.Cloning;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository.Objects.Implementation.Families
{
    public sealed class CustomFamilyData : FamilyData
    {
        // Constructors
        public CustomFamilyData() => CustomFamilyDescription = NewReferenceField<ICustomFamilyDescription, IReadOnlyCustomFamilyDescription, IConcurrentDataPropertyReferenceCloner<IReadOnlyCustomFamilyDescription>>(CustomFamilyDataFieldIds.CustomFamilyDescription);

        // Properties
        /// <summary>
        /// Дескриптор ссылки на описание данного класса описания продукции.
        /// </summary>
        public DataReferenceField<ICustomFamilyDescription, IReadOnlyCustomFamilyDescription> CustomFamilyDescription { get; }
    }
}
