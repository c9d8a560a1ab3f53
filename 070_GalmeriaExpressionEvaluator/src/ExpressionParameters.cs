/*
 * Holds expression parameters as three parallel constant lists, where one index gives a
 * parameter's value, its type and its optional valid range. The constructor is private, so
 * instances come only from the nested Builder or the shared Empty. Each Builder.Add appends to all
 * three lists, which keeps their lengths equal.
 */
using Galmeria.Collections.WriteProtected.Constant.List;

namespace Galmeria.ExpressionEvaluator;

[PublicAPI]
public sealed class ExpressionParameters
{
    public static readonly ExpressionParameters Empty = new(ConstantList<object>.Empty, ConstantList<Type>.Empty, ConstantList<Optional<RangeValues>>.Empty);

    private ExpressionParameters(ConstantList<object> values, ConstantList<Type> types, ConstantList<Optional<RangeValues>> rangesValidValues)
    {
        Values = values;
        Types = types;
        RangesValidValues = rangesValidValues;
    }

    public ConstantList<object> Values { get; }
    public ConstantList<Type> Types { get; }

    public ConstantList<Optional<RangeValues>> RangesValidValues { get; }

    public sealed class Builder
    {
        public Builder(int capacity)
        {
            // A negative capacity throws. The same capacity goes to all three builders.
            Guard.ThrowIf.Argument.Negative(capacity);

            _valuesBuilder = ConstantList.CreateBuilder<object>(capacity);
            _typesBuilder = ConstantList.CreateBuilder<Type>(capacity);
            _rangeValuesBuilder = ConstantList.CreateBuilder<Optional<RangeValues>>(capacity);
        }

        public void Add(object value, Type type)
        {
            Guard.ThrowIf.Argument.IsNull(value);
            Guard.ThrowIf.Argument.IsNull(type);

            // Passes None as the range so the range list keeps the same length as the other two.
            Add(value, type, Optional<RangeValues>.None);
        }

        /// <summary>
        /// Example: Add(5, typeof(int)) and then Add("a", typeof(string), r) give Values [5, "a"],
        /// Types [int, string] and ranges [None, r].
        /// </summary>
        public void Add(object value, Type type, Optional<RangeValues> rangeValues)
        {
            Guard.ThrowIf.Argument.IsNull(value);
            Guard.ThrowIf.Argument.IsNull(type);

            _valuesBuilder.Add(value);
            _typesBuilder.Add(type);
            _rangeValuesBuilder.Add(rangeValues);
        }

        /// <summary>
        /// Hands the contents of all three builders to a new ExpressionParameters in a single step.
        /// </summary>
        public ExpressionParameters MoveToExpressionParameters()
        {
            return new ExpressionParameters(_valuesBuilder.MoveToConstant(), _typesBuilder.MoveToConstant(), _rangeValuesBuilder.MoveToConstant());
        }

        private ConstantList<object>.Builder _valuesBuilder;
        private ConstantList<Type>.Builder _typesBuilder;
        private ConstantList<Optional<RangeValues>>.Builder _rangeValuesBuilder;
    }
}
