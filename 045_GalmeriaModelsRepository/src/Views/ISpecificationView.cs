/*
 * A writable specification view whose id and read-only conversion are redeclared to return
 * specification-specific types.
 */
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ModelsRepository.Views
{
    /// <summary>
    /// A specification view document.
    /// </summary>
    public interface ISpecificationView : IProductView, IReadOnlySpecificationView
    {
        new ViewId Id { get; }

        new IReadOnlySpecificationView AsReadOnly();
    }
}
