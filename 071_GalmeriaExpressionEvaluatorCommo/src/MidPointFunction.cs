/*
 * Names and describes the "MidPoint" expression function, which takes two Position3D values and
 * yields a Position3D.
 */
namespace Galmeria.ExpressionEvaluator.CommonFunctions;

using Galmeria.Common.ValueObjects.Common;
using Galmeria.ExpressionEvaluator.CommonFunctions.Resources;

[CustomFunction]
public sealed partial class MidPointFunction : ICustomFunction<Position3D, Position3D, Position3D>
{
    public string Name => "MidPoint";

    public string Description => Strings.MidPointDescription;
}
