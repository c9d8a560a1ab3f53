/*
 * Provides a fluent base for assigning values to facade properties, chosen by lambda accessors
 * such as f => f.Width. Each public method checks its arguments for null, turns them into what one
 * of four abstract hooks takes, calls that hook and returns This so that calls can chain. Constant
 * values go to SetValueInternal or TrySetValueInternal, and links to another facade's field go to
 * SetValueDependentInternal. Formulas are lambdas that call string.Format over properties of up to
 * six facade parameters. They are parsed into a format string plus a list of InstanceFieldId, in
 * argument order, which then goes to SetValueFormulaInternal.
 */
namespace Galmeria.ModelsRepository.Implementation.FamilyFacades
{
    using Galmeria.ModelsRepository.DataProvider;
    using Galmeria.ModelsRepository.PredefinedFamilies;
    using Galmeria.Collections.WriteProtected.Constant.List;
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq.Expressions;
    using System.Reflection;

    internal abstract partial class FamilyFacadePropertiesSetterBase<TFacade, TThis>:
        IFamilyFacadePropertiesSetterBase<TFacade, TThis>
        where TThis : IFamilyFacadePropertiesSetterBase<TFacade, TThis>
        where TFacade : IPredefinedFamilyFacade
    {
        protected FamilyFacadePropertiesSetterBase()
        {
        }

#pragma warning disable CA1033 // Interface methods should be callable by child types
        /// <summary>
        /// Returned by every public setter, so a chain of calls keeps the derived TThis type rather
        /// than this base class.
        /// </summary>
        protected abstract TThis This {get;}

        /// <summary>
        /// Hook for a constant value; it receives the accessor expression unchanged, so the
        /// implementation must resolve the target property itself.
        /// </summary>
        protected abstract void SetValueInternal<TProperty>(
        Expression<Func<TFacade, TProperty>> accessor,
        TProperty newValue);

        /// <summary>
        /// Like SetValueInternal, but the outcome comes back through propertySet, which
        /// TrySetProperty hands straight to its own caller.
        /// </summary>
        protected abstract void TrySetValueInternal<TProperty>(
            Expression<Func<TFacade, TProperty>> accessor,
            TProperty newValue,
            out bool propertySet);

        /// <summary>
        /// variables fills the format placeholders in order: entry 0 is the field behind {0}, and
        /// so on; expression is the raw format string.
        /// </summary>
        protected abstract void SetValueFormulaInternal<TProperty>(
            Expression<Func<TFacade, TProperty>> accessor,
            ConstantList<InstanceFieldId> variables,
            string expression);

        /// <summary>
        /// Hook for a value taken from another field, already resolved to an InstanceFieldId by the
        /// public SetValueDependent overloads.
        /// </summary>
        protected abstract void SetValueDependentInternal<TProperty>(
            Expression<Func<TFacade, TProperty>> accessor,
            InstanceFieldId dependentFieldId);
#pragma warning restore CA1033 // Interface methods should be callable by child types

        /// <summary>
        /// Rejects a null accessor or a null value, then passes both unchanged to SetValueInternal.
        /// </summary>
        public TThis SetProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property)
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(property);
            SetValueInternal(accessor, property);
            return This!;
        }

        /// <summary>
        /// Same checks as SetProperty; propertySet is whatever TrySetValueInternal reports.
        /// </summary>
        public TThis TrySetProperty<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TProperty property, out bool propertySet)
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(property);
            TrySetValueInternal(accessor, property, out propertySet);
            return This!;
        }

        /// <summary>
        /// The same accessor locates both the target property and the source field, so the value is
        /// linked to the same property on dependentFamilyFacade.
        /// </summary>
        public TThis SetValueDependent<TProperty>(Expression<Func<TFacade, TProperty>> accessor, TFacade dependentFamilyFacade)
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(dependentFamilyFacade);
            var dependentFieldId = GetDependentFieldId(dependentFamilyFacade, accessor);
            SetValueDependentInternal(accessor, dependentFieldId);
            return This;
        }

        /// <summary>
        /// Links to a possibly different property on a facade of another type; both accessors must
        /// yield the same TProperty.
        /// </summary>
        public TThis SetValueDependent<TProperty, TFacade1>(
            Expression<Func<TFacade, TProperty>> accessor,
            TFacade1 dependentFamilyFacade,
            Expression<Func<TFacade1, TProperty>> dependentPropertyAccessor)
            where TFacade1 : IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(dependentFamilyFacade);
            Guard.ThrowIf.Argument.IsNull(dependentPropertyAccessor);
            var dependentFieldId = GetDependentFieldId(dependentFamilyFacade, dependentPropertyAccessor);
            SetValueDependentInternal(accessor, dependentFieldId);
            return This;
        }

        /// <summary>
        /// Formula without field references: the text is passed as the format string with an empty
        /// variable list.
        /// </summary>
        public TThis SetFormulaValue<TProperty>(Expression<Func<TFacade, TProperty>> accessor, string formulaExpression)
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(formulaExpression);
            SetValueFormulaInternal(accessor, ConstantList<InstanceFieldId>.Empty, formulaExpression);
            return This!;
        }

        /// <summary>
        /// Example: (a, b) =&gt; string.Format("{0}/{1}", a.Width, b.Height) with facadeIds [idA,
        /// idB] returns "{0}/{1}", and parameters become [(idA, Width's PropertyId), (idB, Height's
        /// PropertyId)].
        /// </summary>
        private static string ParseFormulaExpression(
            LambdaExpression formula,
            IReadOnlyList<FamilyId> facadeIds,
            out ConstantList<InstanceFieldId> parameters)
        {
            // Only a direct method call is accepted as the lambda body; any other shape throws
            // ArgumentException.
            if (formula.Body is not MethodCallExpression expression)
            {
                throw new ArgumentException(
                    $"Expected argument of type {typeof(MethodCallExpression)}, got {formula.Body.GetType()}");
            }

            // Checks only the declaring type and the name, so any string.Format overload passes
            // this test.
            if ((typeof(string) != expression.Method.DeclaringType) || (expression.Method.Name != nameof(string.Format)))
            {
                throw new ArgumentException("Expected call of Format");
            }

            string? result;

            // The format string is either a literal, or a member expression that is evaluated
            // right now by compiling it into a parameterless lambda and invoking it.
            if (expression.Arguments[0] is ConstantExpression constantExpression)
            {
                result = constantExpression.Value?.ToString();
            }
            else if (expression.Arguments[0] is MemberExpression memberExpression)
            {
                result = (string)Expression.Lambda(memberExpression).Compile().DynamicInvoke();
            }
            else
            {
                throw new ArgumentException("Expected format string to be constant expression");
            }

            // A format argument that evaluates to null, such as a null constant, is rejected here.
            Guard.ThrowIf.Variable.IsNull(result, "expression");

            var arguments = expression.Arguments;
            var builder = ConstantList.CreateBuilder<InstanceFieldId>(0);
            
            // With a few values, string.Format takes them as separate arguments after the format,
            // so reading starts at index 1. When a params array overload is bound, argument 1 is a
            // NewArrayExpression, so its elements are read from index 0 instead.
            var argumentIndex = 1;
            if ((arguments.Count == 2) && (arguments[1] is NewArrayExpression newArrayExpression))
            {
                arguments = newArrayExpression.Expressions;
                argumentIndex = 0;
            }

            for (; argumentIndex < arguments.Count; argumentIndex++)
            {
                var arg = arguments[argumentIndex];
                Guard.ThrowIf.Variable.IsNull(arg);
                // Value-type properties passed as object arrive wrapped in a Convert node, so it
                // is stripped before the member check.
                if (Unconvert(arg) is not MemberExpression propertyExpression)
                {
                    throw new ArgumentException("Formula expression arguments should be member access expression");
                }

                // Each argument must read a member straight off one of the lambda's parameters;
                // nested access such as a.Child.Width is rejected.
                if (propertyExpression.Expression is not ParameterExpression parameterExpression)
                {
                    throw new ArgumentException("Formula expression arguments should access members of arguments");
                }

                // Only members marked with FamilyPropertyAttribute can be referenced; that
                // attribute's PropertyId becomes the field id.
                var propertyAttribute = propertyExpression.Member.GetCustomAttribute<FamilyPropertyAttribute>();
                Guard.ThrowIf.Variable.IsNull(propertyAttribute);
                // The parameter's position picks the facade id, so facadeIds must be in the same
                // order as the lambda parameters.
                var facadeIndex = formula.Parameters.IndexOf(parameterExpression);
                Guard.ThrowIf.Variable.Negative(facadeIndex);
                builder.Add(new InstanceFieldId(
                    facadeIds[facadeIndex],
                    new DataValueFieldId(propertyAttribute.PropertyId)));
            }

            // Entries keep argument order and duplicates, so a property used twice yields two
            // identical entries.
            parameters = builder.MoveToConstant();
            return result;
        }

        /// <summary>
        /// Removes one Convert layer at most; an expression of any other kind is returned as it is.
        /// </summary>
        private static Expression Unconvert(Expression ex)
        {
            if (ex.NodeType == ExpressionType.Convert)
            {
                if (ex is UnaryExpression casted)
                {
                    ex = casted.Operand;
                }
            }

            return ex;
        }

        /// <summary>
        /// One-facade formula: familyInstance1.Id is the only entry, so every argument must read
        /// from the lambda's single parameter.
        /// </summary>
        public TThis SetFormulaValue<TProperty, TFacade1>(
            Expression<Func<TFacade, TProperty>> accessor,
            ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1,
            Expression<Func<TFacade1, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(familyInstance1);
            Guard.ThrowIf.Argument.IsNull(formulaExpression);
            // The parsed format string and the ordered field list go together to
            // SetValueFormulaInternal.
            var expression = ParseFormulaExpression(
                formulaExpression,
                new[] { familyInstance1.Id },
                out var parameters);
            SetValueFormulaInternal(accessor, parameters, expression);
            return This!;
        }

        /// <summary>
        /// Two-facade form; the first lambda parameter maps to familyInstance1 and the second to
        /// familyInstance2.
        /// </summary>
        public TThis SetFormulaValue<TProperty, TFacade1, TFacade2>(
            Expression<Func<TFacade, TProperty>> accessor,
            ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1,
            ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
            Expression<Func<TFacade1, TFacade2, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(familyInstance1);
            Guard.ThrowIf.Argument.IsNull(familyInstance2);
            Guard.ThrowIf.Argument.IsNull(formulaExpression);
            var expression = ParseFormulaExpression(
                formulaExpression,
                new[] { familyInstance1.Id, familyInstance2.Id },
                out var parameters);
            SetValueFormulaInternal(accessor, parameters, expression);
            return This!;
        }

        /// <summary>
        /// Three-facade form, built on the same pattern as the smaller ones.
        /// </summary>
        public TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3>(
            Expression<Func<TFacade, TProperty>> accessor,
            ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1,
            ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
            ProductDescriptionDeclarations.Presence<TFacade3> familyInstance3,
            Expression<Func<TFacade1, TFacade2, TFacade3, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
            where TFacade3 : IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(familyInstance1);
            Guard.ThrowIf.Argument.IsNull(familyInstance2);
            Guard.ThrowIf.Argument.IsNull(familyInstance3);
            Guard.ThrowIf.Argument.IsNull(formulaExpression);
            var expression = ParseFormulaExpression(
                formulaExpression,
                new[] { familyInstance1.Id, familyInstance2.Id, familyInstance3.Id },
                out var parameters);
            SetValueFormulaInternal(accessor, parameters, expression);
            return This!;
        }

        /// <summary>
        /// Four-facade form; with this many values string.Format binds its params array overload,
        /// which the NewArrayExpression branch in the parser handles.
        /// </summary>
        public TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4>(
            Expression<Func<TFacade, TProperty>> accessor,
            ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1,
            ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
            ProductDescriptionDeclarations.Presence<TFacade3> familyInstance3,
            ProductDescriptionDeclarations.Presence<TFacade4> familyInstance4,
            Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
            where TFacade3 : IPredefinedFamilyFacade
            where TFacade4 : IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(familyInstance1);
            Guard.ThrowIf.Argument.IsNull(familyInstance2);
            Guard.ThrowIf.Argument.IsNull(familyInstance3);
            Guard.ThrowIf.Argument.IsNull(familyInstance4);
            Guard.ThrowIf.Argument.IsNull(formulaExpression);
            var expression = ParseFormulaExpression(
                formulaExpression,
                new[] { familyInstance1.Id, familyInstance2.Id, familyInstance3.Id, familyInstance4.Id },
                out var parameters);
            SetValueFormulaInternal(accessor, parameters, expression);
            return This!;
        }

        /// <summary>
        /// Five-facade form; the ids array follows parameter order, as the parser requires.
        /// </summary>
        public TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4, TFacade5>(
            Expression<Func<TFacade, TProperty>> accessor,
            ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1,
            ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
            ProductDescriptionDeclarations.Presence<TFacade3> familyInstance3,
            ProductDescriptionDeclarations.Presence<TFacade4> familyInstance4,
            ProductDescriptionDeclarations.Presence<TFacade5> familyInstance5,
            Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
            where TFacade3 : IPredefinedFamilyFacade
            where TFacade4 : IPredefinedFamilyFacade
            where TFacade5 : IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(familyInstance1);
            Guard.ThrowIf.Argument.IsNull(familyInstance2);
            Guard.ThrowIf.Argument.IsNull(familyInstance3);
            Guard.ThrowIf.Argument.IsNull(familyInstance4);
            Guard.ThrowIf.Argument.IsNull(familyInstance5);
            Guard.ThrowIf.Argument.IsNull(formulaExpression);
            var expression = ParseFormulaExpression(
                formulaExpression,
                new[] { familyInstance1.Id, familyInstance2.Id, familyInstance3.Id, familyInstance4.Id, familyInstance5.Id },
                out var parameters);
            SetValueFormulaInternal(accessor, parameters, expression);
            return This!;
        }

        /// <summary>
        /// Six-facade form, the largest arity offered; a formula needing more facades has no
        /// overload here.
        /// </summary>
        public TThis SetFormulaValue<TProperty, TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, TFacade6>(
            Expression<Func<TFacade, TProperty>> accessor,
            ProductDescriptionDeclarations.Presence<TFacade1> familyInstance1,
            ProductDescriptionDeclarations.Presence<TFacade2> familyInstance2,
            ProductDescriptionDeclarations.Presence<TFacade3> familyInstance3,
            ProductDescriptionDeclarations.Presence<TFacade4> familyInstance4,
            ProductDescriptionDeclarations.Presence<TFacade5> familyInstance5,
            ProductDescriptionDeclarations.Presence<TFacade6> familyInstance6,
            Expression<Func<TFacade1, TFacade2, TFacade3, TFacade4, TFacade5, TFacade6, string>> formulaExpression)
            where TFacade1 : IPredefinedFamilyFacade
            where TFacade2 : IPredefinedFamilyFacade
            where TFacade3 : IPredefinedFamilyFacade
            where TFacade4 : IPredefinedFamilyFacade
            where TFacade5 : IPredefinedFamilyFacade
            where TFacade6 : IPredefinedFamilyFacade
        {
            Guard.ThrowIf.Argument.IsNull(accessor);
            Guard.ThrowIf.Argument.IsNull(familyInstance1);
            Guard.ThrowIf.Argument.IsNull(familyInstance2);
            Guard.ThrowIf.Argument.IsNull(familyInstance3);
            Guard.ThrowIf.Argument.IsNull(familyInstance4);
            Guard.ThrowIf.Argument.IsNull(familyInstance5);
            Guard.ThrowIf.Argument.IsNull(familyInstance6);
            Guard.ThrowIf.Argument.IsNull(formulaExpression);
            var expression = ParseFormulaExpression(
                formulaExpression,
                new[]
                {
                    familyInstance1.Id,
                    familyInstance2.Id,
                    familyInstance3.Id,
                    familyInstance4.Id,
                    familyInstance5.Id,
                    familyInstance6.Id
                },
                out var parameters);
            SetValueFormulaInternal(accessor, parameters, expression);
            return This!;
        }
    }
}
