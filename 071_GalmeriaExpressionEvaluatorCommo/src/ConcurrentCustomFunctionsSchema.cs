/*
 * Builds the shared list of custom functions once, at construction. The functions passed in come
 * first, then each generator's output for the current type definitions, in generator order. One
 * fixed list is kept per application lifetime scope.
 */
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.Core.Container.Attributes;
using Galmeria.ExpressionEvaluator.CommonFunctions.Generators;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.ExpressionEvaluator.CommonFunctions
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentCustomFunctionsSchema : IConcurrentCustomFunctionsSchema
    {
        public ConcurrentCustomFunctionsSchema(
            IReadOnlyList<ICustomFunction> customFunctions,
            IReadOnlyList<ICustomFunctionGenerator> generators,
            IConcurrentEditableTypeDefinitionProvider typeDefinitionProvider)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionProvider);
            Guard.ThrowIf.Argument.IsNull(generators);
            Guard.ThrowIf.Argument.IsNull(customFunctions);

            ConstantList<ICustomFunction>.Builder builder =
                ConstantList.CreateBuilder(customFunctions);

            foreach (ICustomFunctionGenerator generator in generators)
            {
                // Type definitions are read at this point, so functions are generated only for
                // types defined when the schema is built.
                builder.AddRange(generator.Generate(typeDefinitionProvider.TypeDefinitions));
            }

            CustomFunctions = builder.MoveToConstant();
        }

        public ConstantList<ICustomFunction> CustomFunctions { get; }
    }
}
