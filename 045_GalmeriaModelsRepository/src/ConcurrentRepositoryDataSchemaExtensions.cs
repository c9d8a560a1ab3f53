using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.PredefinedFamilies;
using Galmeria.ModelsRepository.Products;

namespace Galmeria.ModelsRepository
{
    /// <summary>
    /// The main standard extensions for <see cref="IConcurrentRepositoryDataSchema" />.
    /// </summary>
    public static class ConcurrentRepositoryDataSchemaExtensions
    {
        /// <summary>
        /// A standard schema getter for <see cref="IProductInstance" />.
        /// </summary>
        /// <param name="dataSchema">Source schema.</param>
        /// <returns>Schema data for current object.</returns>
        public static IDataDescriptor GetProductInstanceData(this IConcurrentRepositoryDataSchema dataSchema)
        {
            // Both getters key the schema lookup on the interface type, so a descriptor registered
            // under a concrete class is not found here.
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));

            // The null check runs first so a missing schema fails as an argument error rather than
            // inside GetData.
            return dataSchema.GetData(typeof(IProductInstance));
        }

        /// <summary>
        /// A standard schema getter for <see cref="IPredefinedFamily" />.
        /// </summary>
        /// <param name="dataSchema">Source schema.</param>
        /// <returns>Schema data for current object.</returns>
        public static IDataDescriptor GetPredefinedFamilyData(this IConcurrentRepositoryDataSchema dataSchema)
        {
            // Same contract as the product instance getter, keyed on the predefined family
            // interface type.
            Guard.ThrowIf.Argument.IsNull(dataSchema, nameof(dataSchema));

            return dataSchema.GetData(typeof(IPredefinedFamily));
        }
    }
}
