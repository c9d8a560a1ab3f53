/*
 * Creates property instances for one value type. The value provider and dependency remover arrive
 * as arguments on each call instead of being held by the creator.
 */
using Galmeria.ExpressionEvaluator;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.ObjectsProperties;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

/// <summary>
/// Creates property instances of one value type.
/// </summary>
internal interface IPropertyInstanceCreator
{
    /// <summary>
    /// The field id, the connection and the description together identify which value the new
    /// instance reads and writes.
    /// </summary>
    IPropertyInstance CreatePropertyInstance(InstanceFieldId instanceFieldId, IRepositoryConnectionDataAccess connectionDataAccess, IPropertyDescription repositoryPropertyDescription,
        IConcurrentPropertyInstanceValueProvider propertyInstanceValueProvider,
        IConcurrentDependencyRemover dependencyRemover);
}
