/*
 * A sealed view whose data is SpecificationViewData, built by handing its arguments to
 * ProductView. AsReadOnly returns this same instance typed as IReadOnlySpecificationView, so no
 * copy is made and later changes stay visible through it.
 */
using System.Diagnostics.CodeAnalysis;

using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Objects;
using Galmeria.ModelsRepository.Objects.Implementation.Views;
using Galmeria.ModelsRepository.Views;

namespace Galmeria.ViewDocuments.Implementation;

/// <summary>
/// Attaches the data type name SpecificationView to the class.
/// </summary>
[DataType("SpecificationView")]
public sealed class SpecificationView
    : ProductView<SpecificationViewData>, ISpecificationView
{
    //конструктор класса
    public SpecificationView(InstanceId id, IRepositoryConnectionDataAccess connectionDataAccess, IDataDescriptor<SpecificationView, SpecificationViewData, ISpecificationView, IReadOnlySpecificationView>  data)
        : base(id, connectionDataAccess, data)
    {
        // These null checks run only after the base constructor has received both arguments.
        Guard.ThrowIf.Argument.IsNull(connectionDataAccess, nameof(connectionDataAccess));
        Guard.ThrowIf.Argument.IsNull(data, nameof(data));
    }

    /// <inheritdoc/>
    public IReadOnlySpecificationView AsReadOnly() => this;

}
