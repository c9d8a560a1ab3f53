using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// Product data of the program
    /// </summary>
    public interface IProgramProductData
    {
        /// <summary>
        /// Product ID
        /// </summary>
        ProductId ProductId { get; }

        /// <summary>
        /// Product name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Product views
        /// </summary>
        ConstantList<IProgramViewData> Views { get; }
    }
}
