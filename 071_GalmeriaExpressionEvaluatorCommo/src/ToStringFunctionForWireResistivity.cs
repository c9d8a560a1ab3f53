/*
 * Renders wire resistivity for ToString by looking up a converter for the pair of resistance and
 * length dimensions. Only ("ohm", "m") is registered, so any other pair throws ArgumentException
 * listing both arguments.
 */
using System;
using System.Collections.Generic;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Electricity;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForWireResistivity : ICustomFunction<WireResistivity, string, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithTwoParametersDescription("ohm", "m");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, WireResistivity value, string resistanceDimension, string lengthDimension)
    {
        // Both dimensions are checked for null before they are combined into the lookup key.
        Guard.ThrowIf.Argument.IsNull(lengthDimension);
        Guard.ThrowIf.Argument.IsNull(resistanceDimension);

        // The lookup needs an exact, case-sensitive match on both items, so ("OHM", "m") and
        // ("ohm", "mm") both throw.
        return _wireResistivityFuncs.TryGetValue((resistanceDimension, lengthDimension), out var func)
            ? func(value.OhmPerMeter).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(WireResistivity)} - {resistanceDimension}, {lengthDimension}");
    }

    #region Fields

    /// <summary>
    /// Each entry maps OhmPerMeter to double. To add a unit pair, add a tuple key with its
    /// converter and extend the Description to match.
    /// </summary>
    private readonly Dictionary<(string resistanceDimension, string lengthDimension), Func<OhmPerMeter, double>> _wireResistivityFuncs
        = new()
        {
            { ("ohm", "m"), ValueObjectsAccess.OhmPerMeter.ValueInOhmPerMeter }
        };

    #endregion
}
