/*
 * Exposes the type definition schema and the value-object comparer provider by resolving them from
 * the application container on every property read, so the class itself caches nothing.
 */
using Galmeria.Api.Repository.Components;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ValueObjectsComparison;

namespace Galmeria.Api.Repository
{
    public sealed class ApiConcurrentRepositoryTypeSystem
    {
        public IConcurrentTypeDefinitionSchema TypeDefinitionSchema => ApplicationScope.Instance.Resolve<IConcurrentTypeDefinitionSchema>();

        public IConcurrentValueObjectsComparatorsProvider ComparerProvider => ApplicationScope.Instance.Resolve<IConcurrentValueObjectsComparatorsProvider>();
    }
}
