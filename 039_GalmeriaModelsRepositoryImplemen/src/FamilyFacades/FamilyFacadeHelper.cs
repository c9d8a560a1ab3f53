/*
 * Collects the public instance properties of a type and of every interface it inherits, while
 * leaving out IFamilyFacadeBase. It walks interfaces breadth-first, tracking visited types so each
 * interface is processed once.
 */
using System.Reflection;
using Galmeria.Interceptors;
using Galmeria.ModelsRepository.PredefinedFamilies;

namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    internal static class FamilyFacadeHelper
    {
        /// <summary>
        /// Returns public properties of the specified type and all its interfaces except the <see cref="IFamilyFacadeBase"/> type.
        /// </summary>
        /// <param name="type">Type to accept properties.</param>
        public static IReadOnlyList<PropertyInfo> GetPublicProperties(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            var propertyInfos = new List<PropertyInfo>();

            // The root type is marked as visited before the walk, so it is never enqueued a second
            // time.
            HashSet<Type> processedTypes = new() { type };
            Queue<Type> typesQueue = new();
            typesQueue.Enqueue(type);

            while (typesQueue.Count > 0)
            {
                Type currentType = typesQueue.Dequeue();

                foreach (Type interfaceType in currentType.GetInterfaces())
                {
                    // Only IFamilyFacadeBase itself is excluded. GetInterfaces already returns
                    // every inherited interface, so its own base interfaces can still be reached
                    // and included.
                    if (interfaceType == typeof(IFamilyFacadeBase))
                    {
                        continue;
                    }

                    if (!processedTypes.Contains(interfaceType))
                    {
                        processedTypes.Add(interfaceType);
                        typesQueue.Enqueue(interfaceType);
                    }
                }

                // Duplicates are removed by PropertyInfo equality. A property redeclared with the
                // same name on a derived interface is a different PropertyInfo, so both are kept.
                // The root type's properties come first.
                IEnumerable<PropertyInfo> properties =
                    currentType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                        .Where(x => !propertyInfos.Contains(x));

                propertyInfos.AddRange(properties);
            }

            return propertyInfos;
        }
    }
}
