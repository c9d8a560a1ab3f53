/*
 * Renders electrical resistance in ohms for ToString. The only accepted dimension is "ohm",
 * compared ordinally without case, so "OHM" also works. Other text throws ArgumentException naming
 * the Resistance type.
 */
using System;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForResistance : ICustomFunction<Resistance, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithParameterDescription("ohm");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Resistance value, string dimension)
    {
        Guard.ThrowIf.Argument.IsNull(dimension);

        // A value of 47.00049 prints "47", because rounding to three decimals leaves only zeros,
        // which the format drops.
        return string.Equals(dimension, "ohm", StringComparison.OrdinalIgnoreCase)
            ? ValueObjectsAccess.Ohm.ValueInOhm(value.Ohm).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(Resistance)} - {dimension}");
    }
}
