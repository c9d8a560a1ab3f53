namespace Galmeria.ModelsRepository.Products
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents a delegate responsible for construction of data by <see cref="IProductInstanceComposition"/> and composition data of its nested product instances.
    /// </summary>
    /// <param name="productInstanceComposition">An instance of read-only product composition.</param>
    /// <param name="nestedInstancesData">
    /// Elements of <paramref name="nestedInstancesData"/> represet a data of product instance composition nested to <paramref name="productInstanceComposition"/>.
    /// Data are stored in the same order as nested product instances.
    /// </param>

    public delegate T CompositionDataBuilder<T>(IReadOnlyProductInstanceComposition productInstanceComposition, IReadOnlyList<T> nestedInstancesData);

    /// <summary>
    /// Represents a delegate responsible for construction of data by <see cref="IProductInstanceComposition"/> and composition data of its nested product instances.
    /// </summary>
    /// <param name="productInstanceComposition">An instance of read-only product composition.</param>
    /// <param name="nestedInstancesData">
    /// Elements of <paramref name="nestedInstancesData"/> represet a data of product instance composition nested to <paramref name="productInstanceComposition"/>.
    /// </param>
    /// <param name="additionalData">An additional data for a builder.</param>
    public delegate TData CompositionDataBuilder<in TAdditionalData, TData>(IReadOnlyProductInstanceComposition productInstanceComposition, IReadOnlyList<TData> nestedInstancesData, TAdditionalData additionalData);
}
