/*
 * Checks at construction that every defined value type can be shown as text, and throws
 * ArgumentException otherwise. It first collects the source types of converters whose target is
 * string. It then scans custom functions named ToString for the types they format, and fails if a
 * one-parameter ToString has no matching converter. Finally it reports each defined type, apart
 * from string, that has no ToString function.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Collections.WriteProtected.ReadOnly.List;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentToStringFunctionsValidator
    {
        /// <summary>
        /// Types exempt from the coverage check: string is already text and needs no ToString
        /// function.
        /// </summary>
        private readonly HashSet<Type> _exceptionalTypes = new HashSet<Type> {typeof(string)};

        public ConcurrentToStringFunctionsValidator(IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider,
            IConcurrentCustomFunctionsSchema customFunctionsSchema, IValueTypeConvertersSchema valueTypeConvertersSchema)
        {
            Guard.ThrowIf.Argument.IsNull(valueTypeConvertersSchema);
            Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);
            Guard.ThrowIf.Argument.IsNull(customFunctionsSchema);

            HashSet<Type> typesWithConverter = GetTypesWithConverter(valueTypeConvertersSchema.Converters);
            HashSet<Type> typesWithToStringFunction =
                GetTypesWithToStringFunction(customFunctionsSchema.CustomFunctions, typesWithConverter);

            // Gaps are gathered, not thrown on the first hit, so one exception lists them all,
            // such as "ToString function for System.Int32,System.Double not found".
            List<Type> notCovered = new List<Type>();

            foreach (ITypeDefinition definedType in typeDefinitionProvider.TypeDefinitions)
            {
                if (!_exceptionalTypes.Contains(definedType.ValueType) &&
                    !typesWithToStringFunction.Contains(definedType.ValueType))
                {
                    notCovered.Add(definedType.ValueType);
                }
            }

            if (notCovered.Any())
            {
                string notCoveredString = String.Join(",", notCovered);
                throw new ArgumentException("ToString function for " + notCoveredString + " not found");
            }
        }

        private HashSet<Type> GetTypesWithToStringFunction(
            ReadOnlyList<ICustomFunction> customFunctions, HashSet<Type> typesWithConverter)
        {
            HashSet<Type> typesWithToStringFunction = new HashSet<Type>();
            List<Type> withoutConverter = new List<Type>();

            foreach (ICustomFunction customFunction in customFunctions)
            {
                if (String.Equals(customFunction.Name, "ToString", StringComparison.Ordinal))
                {
                    Type[] parameterTypes = customFunction.ParameterTypes;

                    // A function qualifies when it returns string and every parameter after the
                    // first is a string. The first parameter is the type being formatted, so
                    // (Meter, string) passes and (Meter, double) does not. A ToString with no
                    // parameters also passes, and First then throws InvalidOperationException.
                    if (customFunction.ReturnType == typeof(string) &&
                        !parameterTypes.Skip(1).Any(t => t != typeof(string)))
                    {
                        Type type = parameterTypes.First();
                        typesWithToStringFunction.Add(type);

                        // Only the plain one-argument form needs a converter to string; forms with
                        // extra string arguments count as covered without one.
                        if (parameterTypes.Length == 1 && !typesWithConverter.Contains(type))
                        {
                            withoutConverter.Add(type);
                        }
                    }
                }
            }

            if (withoutConverter.Any())
            {
                string withoutConverterString = String.Join(",", withoutConverter);
                throw new ArgumentException("To string converter for " + withoutConverterString + " not found");
            }

            return typesWithToStringFunction;
        }

        private HashSet<Type> GetTypesWithConverter(IReadOnlyList<IValueTypeConverter> converters)
        {
            HashSet<Type> typesWithConverter = new HashSet<Type>();
            foreach (IValueTypeConverter converter in converters)
            {
                // Only converters whose target is string count, keyed by their source type.
                if (converter.To == typeof(string))
                {
                    typesWithConverter.Add(converter.From);
                }
            }

            return typesWithConverter;
        }
    }
}
