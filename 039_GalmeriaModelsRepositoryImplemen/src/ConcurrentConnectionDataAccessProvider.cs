/*
 * Holds the application-wide services that every connection data access needs and passes them to a
 * new RepositoryConnectionDataAccess on each call to Create. Callers therefore supply only the
 * per-connection parts: the data provider, an optional write access and the caching flag. This
 * instance lives in the application lifetime scope, so every connection made through it shares the
 * same object factory, property instance factory, facade creator, facade schema and family helper.
 */
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.DataProviderAccess;
using Galmeria.ModelsRepository.Implementation.Connection;
using Galmeria.ModelsRepository.Implementation.FamilyFacades;
using Galmeria.ModelsRepository.Implementation.ObjectsFactory;
using Galmeria.ModelsRepository.Implementation.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation;

/// <summary>
/// Creates the data access of each connection over the application's object factory, property instance
/// factory, facade creators and schema.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentConnectionDataAccessProvider : IConcurrentConnectionDataAccessProvider
{
    private readonly IObjectFactory _objectFactory;
    private readonly IPropertyInstanceFactory _propertyInstanceFactory;
    private readonly IConcurrentFamilyFacadesCreator _familyFacadesCreator;
    private readonly IConcurrentFamilyFacadeSchema _familyFacadeSchema;
    private readonly IConcurrentPropertyInstanceByAccessorProviderFactory _propertyInstanceByAccessorProviderFactory;
    private readonly IFamilyHelper _familyHelper;

    public ConcurrentConnectionDataAccessProvider(
        IObjectFactory objectFactory,
        IPropertyInstanceFactory propertyInstanceFactory,
        IConcurrentFamilyFacadesCreator familyFacadesCreator,
        IConcurrentFamilyFacadeSchema familyFacadeSchema,
        IConcurrentPropertyInstanceByAccessorProviderFactory propertyInstanceByAccessorProviderFactory,
        IFamilyHelper familyHelper)
    {
        // Null dependencies are rejected here, so a missing registration fails when the provider
        // is built rather than when a connection is first created.
        Guard.ThrowIf.Argument.IsNull(objectFactory);
        Guard.ThrowIf.Argument.IsNull(propertyInstanceFactory);
        Guard.ThrowIf.Argument.IsNull(familyFacadesCreator);
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema);
        Guard.ThrowIf.Argument.IsNull(propertyInstanceByAccessorProviderFactory);
        Guard.ThrowIf.Argument.IsNull(familyHelper);

        _objectFactory = objectFactory;
        _propertyInstanceFactory = propertyInstanceFactory;
        _familyFacadesCreator = familyFacadesCreator;
        _familyFacadeSchema = familyFacadeSchema;
        _propertyInstanceByAccessorProviderFactory = propertyInstanceByAccessorProviderFactory;
        _familyHelper = familyHelper;
    }

    /// <summary>
    /// Each call builds a new, independent data access and nothing is reused between calls, so a
    /// cache enabled here lives only as long as the returned object. A null writeAccess gives a
    /// read-only access whose WriteAccess() throws NoAccessToRepositoryException.
    /// </summary>
    public IRepositoryConnectionDataAccess Create(IRepositoryDataProvider dataProvider, IDataProviderWriteAccess? writeAccess, bool enableCaching)
        => new RepositoryConnectionDataAccess(dataProvider, writeAccess, enableCaching, _objectFactory, _propertyInstanceFactory,
            _familyFacadesCreator, _familyFacadeSchema, _propertyInstanceByAccessorProviderFactory, _familyHelper);
}
