/*
 * A sealed, concrete DWG view whose data is ProductSpaceDwgViewData. Its constructor hands all
 * arguments to ProductDwgView and then checks the connection access and the descriptor for null.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ViewDocuments.Implementation
{
    /// <summary>
    /// Attaches the data type name ProductSpaceDwgView to the class.
    /// </summary>
    [DataType("ProductSpaceDwgView")]
    public sealed class ProductSpaceDwgView
        : ProductDwgView<ProductSpaceDwgViewData>, IProductSpaceDwgView
    {
        //конструктор класса
        public ProductSpaceDwgView(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<ProductSpaceDwgView, ProductSpaceDwgViewData, IProductSpaceDwgView, IReadOnlyProductSpaceDwgView> dataDescriptor)
            : base(id, connectionDataAccess, dataDescriptor)
        {
            // These checks run only after the base constructor has already received the same
            // arguments.
            Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
            Guard.ThrowIf.Argument.IsNull(dataDescriptor, nameof(dataDescriptor));
        }
    }
}
