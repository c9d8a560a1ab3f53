/*
 * Contract for getting a ResourceManager from a type or a property.
 */
using System;
using System.Reflection;
using System.Resources;

namespace Galmeria.ResourceHelpers;

public interface IConcurrentResourceManagerProvider
{
    ResourceManager Provide(Type type);
    ResourceManager Provide(PropertyInfo propertyInfo);
}
