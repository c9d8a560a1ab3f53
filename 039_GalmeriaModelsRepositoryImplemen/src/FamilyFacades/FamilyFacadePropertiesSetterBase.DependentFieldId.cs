namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    internal abstract partial class FamilyFacadePropertiesSetterBase<TFacade, TThis>
    {
        /// <summary>
        /// The field of the given family that the accessor reads: the accessor must be a property
        /// of the facade that carries FamilyPropertyAttribute, as in formula expressions.
        /// </summary>
        private static InstanceFieldId GetDependentFieldId<TDependentFacade, TProperty>(
            TDependentFacade dependentFamilyFacade,
            Expression<Func<TDependentFacade, TProperty>> accessor)
            where TDependentFacade : IFamilyFacadeBase
        {
            if (Unconvert(accessor.Body) is not MemberExpression propertyExpression)
            {
                throw new ArgumentException("Expected property access expression", nameof(accessor));
            }

            var propertyAttribute = propertyExpression.Member.GetCustomAttribute<FamilyPropertyAttribute>();
            Guard.ThrowIf.Variable.IsNull(propertyAttribute);

            return new InstanceFieldId(dependentFamilyFacade.FamilyId, new DataValueFieldId(propertyAttribute.PropertyId));
        }
    }
}
