/*
 * Converts formula values between two forms of dependency: direct InstanceFieldId values, and
 * indirect ones given by an optional product instance plus a nested family field identifier.
 * ConvertToIndirect maps each direct dependency to an indirect one at
 * FamilyLocationInHierarchy.Self. For whole formulas it builds an IndirectFormulaValue<T> by
 * invoking a static generic method through reflection and caches the closed method per value type.
 * TryConvertToFormulaWithDirectDependencies goes the other way, resolving each indirect parameter
 * against the repository connection. It fails as a whole if any parameter cannot be resolved.
 */
using Galmeria.Core.Container.Attributes;
using Galmeria.Core.Container.LifetimeScopes;
using Galmeria.Functional;
using Galmeria.ModelsRepository.DataProvider.EvaluableFields;
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.ModelsRepository.Connection;
using Galmeria.ModelsRepository.Products;
using Galmeria.Collections.WriteProtected.Constant.List;
using Galmeria.ModelsRepository.BasicData.ObjectWithEveryFamily;
using Galmeria.ModelsRepository.Utils.ObjectWithEveryFamily;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using CommonConstant = Galmeria.Collections.WriteProtected.Constant;

namespace Galmeria.ModelsRepository.Utils;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentFormulaValueConverter : IConcurrentFormulaValueConverter
{
    public bool TryConvertToFormulaWithDirectDependencies(
        IRepositoryConnectionDataAccess dataAccess,
        ModelId currentModelId,
        IIndirectFormulaValue indirectFormulaValue,
        [MaybeNullWhen(false)] out IFormulaValue formulaValue)
    {
        Guard.ThrowIf.Argument.IsNull(dataAccess);
        Guard.ThrowIf.Argument.IsNull(indirectFormulaValue);

        // The capacity equals the parameter count. Parameter order is kept, so the i-th indirect
        // parameter becomes the i-th direct dependency.
        var builder = CommonConstant.List.ConstantList.CreateBuilder<InstanceFieldId>(indirectFormulaValue.Parameters.Count);

        foreach (var indirectInstanceFieldId in indirectFormulaValue.Parameters)
        {
            // A single unresolved parameter aborts the whole conversion, and the partly filled
            // builder is discarded.
            if (!TryConvertToInstanceFieldId(dataAccess, currentModelId, indirectInstanceFieldId, out var instanceFieldId))
            {
                formulaValue = null;
                return false;
            }

            builder.Add(instanceFieldId);
        }

        formulaValue = new FormulaValueConvertedFromIndirect(indirectFormulaValue.ValueType, indirectFormulaValue.Expression, builder.MoveToConstant());
        return true;
    }

    private static bool TryConvertToInstanceFieldId(
        IRepositoryConnectionDataAccess dataAccess,
        ModelId modelId,
        IndirectInstanceFieldId indirectInstanceFieldId,
        out InstanceFieldId instanceFieldId)
    {
        var productInstanceId = indirectInstanceFieldId.ProductInstanceId;

        var familyFieldIdChain = indirectInstanceFieldId.FamilyFieldIdChain;

        // With a product instance ID, the field is read from that instance. Without one, it is
        // read from the product of currentModelId. ConvertParametersToIndirect produces that
        // second case for dependencies whose family context is empty.
        return productInstanceId.HasValue
            ? TryGetProductInstanceFieldId(dataAccess, productInstanceId.Value, familyFieldIdChain, out instanceFieldId)
            : TryGetProductFieldId(dataAccess, modelId, familyFieldIdChain, out instanceFieldId);
    }

    private static bool TryGetProductFieldId(
        IRepositoryConnectionDataAccess connectionDataAccess,
        ModelId productId,
        NestedFamilyFieldIdentifier familyFieldId,
        out InstanceFieldId instanceFieldId)
    {
        if (!connectionDataAccess.TryGetRootObject<IReadOnlyProduct>(productId, out var product))
        {
            instanceFieldId = default;
            return false;
        }

        // The resolved property value must itself be an InstanceFieldId. A value of any other type
        // counts as unresolved, just like a missing field.
        if (!new RemoteProductWithEveryFamily(product, connectionDataAccess).TryGetPropertyValue(familyFieldId, out var propertyValue) ||
            propertyValue is not InstanceFieldId propertyInstanceFieldId)
        {
            instanceFieldId = default;
            return false;
        }

        instanceFieldId = propertyInstanceFieldId;
        return true;
    }

    private static bool TryGetProductInstanceFieldId(
        IRepositoryConnectionDataAccess connectionDataAccess,
        ProductInstanceId productInstanceId,
        NestedFamilyFieldIdentifier familyFieldId,
        out InstanceFieldId instanceFieldId)
    {
        // Fails if the remote instance cannot be created, if the field is missing, or if its value
        // is not an InstanceFieldId.
        if (!RemoteProductInstanceWithEveryFamily.TryCreate(connectionDataAccess, productInstanceId, out var remoteProductInstance) ||
            !remoteProductInstance.TryGetPropertyValue(familyFieldId, out var propertyValue) ||
            propertyValue is not InstanceFieldId propertyInstanceFieldId)
        {
            instanceFieldId = default;
            return false;
        }

        instanceFieldId = propertyInstanceFieldId;
        return true;
    }

    public ConstantList<IndirectInstanceFieldId> ConvertToIndirect(IRepositoryReadAccess readAccess, ConstantList<InstanceFieldId> dependencies)
    {
        // ConstantList is a struct, so this checks for an uninitialised default value rather than
        // for null.
        Guard.ThrowIf.Argument.IsStructNotInitialized(dependencies.IsValid);
        Guard.ThrowIf.Argument.IsNull(readAccess);

        return ConvertParametersToIndirect(readAccess, dependencies);
    }

    public IIndirectFormulaValue ConvertToIndirect(IRepositoryReadAccess readAccess, IEvaluableValueWithExpression evaluableValueWithExpression)
    {
        Guard.ThrowIf.Argument.IsNull(evaluableValueWithExpression);

        Guard.ThrowIf.Argument.IsNull(readAccess);

        return CreateIndirectFormulaValue(
            evaluableValueWithExpression.ValueType,
            readAccess,
            evaluableValueWithExpression.Expression,
            evaluableValueWithExpression.Dependencies);
    }

    private IIndirectFormulaValue CreateIndirectFormulaValue(
        Type valueType,
        IRepositoryReadAccess readAccess,
        string expression,
        ConstantList<InstanceFieldId> dependencies)
    {
        // Under contention GetOrAdd may run the factory more than once. Each run builds the same
        // closed generic method for the type, so whichever result is stored is equivalent.
        var creator = _indirectFormulaCreators.GetOrAdd(valueType, type => GenericIndirectFormulaCreator.MakeGenericMethod(type));

        // The target is null because the generic creator is static. The argument array must follow
        // its parameter order: readAccess, expression, dependencies.
        var indirectFormula = creator.Invoke(null, new object[] { readAccess, expression, dependencies }) as IIndirectFormulaValue;

        Guard.ThrowIf.Variable.IsNull(indirectFormula);

        return indirectFormula;
    }

    private static ConstantList<IndirectInstanceFieldId> ConvertParametersToIndirect(IRepositoryReadAccess readAccess, ConstantList<InstanceFieldId> dependencies)
    {
        var builder = CommonConstant.List.ConstantList.CreateBuilder<IndirectInstanceFieldId>(dependencies.Count);

        foreach (var instanceFieldId in dependencies)
        {
            // An empty family context means a product-level field, so no instance is recorded.
            // Otherwise the bottom instance of the context says which instance owns the field.
            var productInstanceId =
                    instanceFieldId.FamilyId.IsContextEmpty ? Optional<ProductInstanceId>.None : instanceFieldId.FamilyId.GetBottomInstanceId();

            // The location is always Self, so the reverse conversion reads the field directly on
            // the family named by the facade ID.
            var familyFieldIdentifier = new FamilyFieldIdentifier(
                readAccess.GetFamilyFacadeId(instanceFieldId.FamilyId),
                instanceFieldId.DataFieldId,
                FamilyLocationInHierarchy.Self);

            builder.Add(new IndirectInstanceFieldId(productInstanceId, new NestedFamilyFieldIdentifier(familyFieldIdentifier)));
        }

        return builder.MoveToConstant();
    }

    private static IndirectFormulaValue<T> CreateIndirectFormulaValue<T>(
        IRepositoryReadAccess readAccess,
        string expression,
        ConstantList<InstanceFieldId> dependencies)
    {
        var parameters = ConvertParametersToIndirect(readAccess, dependencies);

        return new IndirectFormulaValue<T>(parameters, expression);
    }

    /// <summary>
    /// NonPublic | Static matches only the static generic overload. The instance method of the same
    /// name is excluded, so GetMethod is not ambiguous. A failed lookup throws when the type is
    /// initialised.
    /// </summary>
    private static readonly MethodInfo GenericIndirectFormulaCreator =
        typeof(ConcurrentFormulaValueConverter).GetMethod(nameof(CreateIndirectFormulaValue), BindingFlags.NonPublic | BindingFlags.Static)
        ?? throw new NullReferenceException(nameof(GenericIndirectFormulaCreator));

    /// <summary>
    /// The cache is per instance. ConcurrentDictionary lets concurrent conversions read and fill it
    /// without external locking.
    /// </summary>
    private readonly ConcurrentDictionary<Type, MethodInfo> _indirectFormulaCreators = new();
}
