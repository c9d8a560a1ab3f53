using System.Collections.Generic;
using System.Linq;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.ObjectsProperties;
using Galmeria.ModelsRepository.Products;

// ReSharper disable once CheckNamespace
namespace Galmeria.ModelsRepository
{
    /// <summary>
    /// The extension for the <see cref="IReadOnlyFamilyComposition" />.
    /// </summary>
    public static class ReadOnlyFamilyCompositionExtensions
    {
        /// <summary>
        /// Evaluates the first properties of all custom families.
        /// </summary>
        /// <param name="familyComposition">
        /// The family composition which keeps the custom families.
        /// </param>
        /// <returns>The names and evaluated values of the first properties.</returns>
        public static Dictionary<string, string> EvaluateCustomFamiliesFirstPropertyInstances(
            this IReadOnlyFamilyComposition familyComposition)
        {
            Guard.ThrowIf.Argument.IsNull(familyComposition, nameof(familyComposition));

            var result = new Dictionary<string, string>();
            // Only custom families take part; every other family kind in the composition is
            // ignored.
            foreach (var customFamily in familyComposition.Families.OfType<IReadOnlyCustomFamily>())
            {
                // A custom family with no properties adds nothing to the result.
                var firstProperty = customFamily.GetProperties().FirstOrDefault();
                if (firstProperty != null)
                {
                    // TryAdd keeps the first value seen for a property name, so a later family
                    // with the same first property name is silently dropped rather than throwing.
                    result.TryAdd(
                        firstProperty.PropertyDescription.Name,
                        firstProperty.Evaluate().Value.ToString()!);
                }
            }

            return result;
        }
    }
}
