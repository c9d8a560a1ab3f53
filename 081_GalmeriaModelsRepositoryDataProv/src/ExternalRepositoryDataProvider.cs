/*
 * Holds the IRepositoryDataProvider handed in at construction and exposes it unchanged through the
 * DataProvider property.
 */
using Galmeria.ModelsRepository.DataProvider;
using Guard;

namespace Galmeria.ModelsRepository.DataProviderAccess
{
    public sealed class ExternalRepositoryDataProvider : IExternalRepositoryDataProvider
    {
        public ExternalRepositoryDataProvider(IRepositoryDataProvider dataProvider)
        {
            // A null provider is rejected here by the Guard check, before the property is
            // assigned.
            Guard.ThrowIf.Argument.IsNull(dataProvider, nameof(dataProvider));
            DataProvider = dataProvider;
        }

        public IRepositoryDataProvider DataProvider { get; }
    }
}
