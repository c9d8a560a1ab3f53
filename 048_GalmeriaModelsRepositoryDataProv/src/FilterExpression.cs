/*
 * A filter expression is a format string plus a constant list of conditions. Each condition pairs
 * a TypedObject reference value with a ComparisonOperator and can be compared for equality with
 * other conditions.
 */
using System;
using Galmeria.CommonValueObjects;
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ModelsRepository.DataProvider
{
    public interface IFilterExpressionCondition : IEquatable<IFilterExpressionCondition>
    {
        TypedObject ReferenceValue { get; }

        ComparisonOperator Operator { get; }
    }

    public interface IFilterExpression
    {
        string FormatString { get; }
    }

    public interface IFilterExpression<TFilterExpressionCondition> : IFilterExpression where TFilterExpressionCondition : IFilterExpressionCondition
    {
        ConstantList<TFilterExpressionCondition> Conditions { get; }
    }
}
