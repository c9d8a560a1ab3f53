/*
 * Abstract generic base for DWG views: it passes the id, connection access and data descriptor
 * unchanged to ProductView and adds only the IProductDwgView contract. Its data type must derive
 * from ProductDwgViewData and have a parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Objects.Implementation.Views;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ViewDocuments.Implementation;

public abstract class ProductDwgView<TDemoDwgViewData>(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<ProductDwgView<TDemoDwgViewData>, TDemoDwgViewData, IProductDwgView, IReadOnlyProductDwgView>  dataDescriptor)//конструктор класса
    : ProductView<TDemoDwgViewData>(id, connectionDataAccess, dataDescriptor), IProductDwgView
    where TDemoDwgViewData : ProductDwgViewData, new()
{
}
