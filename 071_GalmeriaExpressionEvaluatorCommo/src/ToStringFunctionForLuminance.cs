/*
 * Renders luminance for ToString, picking a converter from a table keyed by the pair of dimension
 * arguments. Only ("c", "m2") is registered. Any other pair throws ArgumentException listing both
 * arguments, including the same letters in another case.
 */
using System;
using System.Collections.Generic;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using Galmeria.Common.ValueObjects.Lighting;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[CustomFunction]
public sealed class ToStringFunctionForLuminance : ICustomFunction<Luminance, string, string, string>
{
    public string Name => "ToString";
    public string Description => Strings.ToStringWithTwoParametersDescription("c", "m2");

    public string Evaluate(ExpressionEvaluationContext evaluationContext, Luminance value, string resistanceDimension, string lengthDimension)
    {
        Guard.ThrowIf.Argument.IsNull(lengthDimension);
        Guard.ThrowIf.Argument.IsNull(resistanceDimension);

        // The lookup matches the whole tuple, so "c" with "m2" finds the converter, while "c" with
        // "m" or "C" with "m2" does not.
        return _luminanceFuncs.TryGetValue((resistanceDimension, lengthDimension), out var func)
            ? func(value.CandelaPerSquareMeter).ToString("0.###;-0.###;0")
            : throw new ArgumentException($"Incorrect dimension for {typeof(Luminance)} - {resistanceDimension}, {lengthDimension}");
    }

    #region Fields

    /// <summary>
    /// The default tuple equality compares the strings ordinally and case-sensitively. To support
    /// another unit pair, add an entry whose function maps CandelaPerSquareMeter to double, and add
    /// it to the Description too.
    /// </summary>
    private readonly Dictionary<(string resistanceDimension, string lengthDimension), Func<CandelaPerSquareMeter, double>> _luminanceFuncs
        = new()
        {
            {
                ("c", "m2"), ValueObjectsAccess.CandelaPerSquareMeter.ValueInCandelaPerSquareMeter
            }
        };

    #endregion
}
