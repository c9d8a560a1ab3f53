/*
 * A sealed view whose data is TableViewData, built by handing its arguments to ProductView.
 * AsReadOnly returns this same instance as IReadOnlyTableView, not a copy.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Objects.Implementation.Views;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ViewDocuments.Implementation;


/// <summary>
/// Attaches the data type name TableView to the class.
/// </summary>
[DataType("TableView")]
public sealed class TableView
    : ProductView<TableViewData>, ITableView
{
    //конструктор класса
    public TableView(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<TableView, TableViewData, ITableView, IReadOnlyTableView> data)
        : base(id, connectionDataAccess, data)
    {
        // These null checks run only after the base constructor has received both arguments.
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));
    }

    /// <inheritdoc/>
    public IReadOnlyTableView AsReadOnly() => this;

}
