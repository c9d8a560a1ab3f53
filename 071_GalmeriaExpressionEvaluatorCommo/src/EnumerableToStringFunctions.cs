using System;

using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.ValueObjects.Common;
using Galmeria.CommonValueObjects;

namespace Galmeria.ExpressionEvaluator.CommonFunctions;

[GenerateImplementation(typeof(Meter))]
[GenerateImplementation(typeof(Length))]
[GenerateImplementation(typeof(Angle))]
[GenerateImplementation(typeof(PrincipalAngle))]
[GenerateImplementation(typeof(Area))]
[GenerateImplementation(typeof(SquareMeter))]
[GenerateImplementation(typeof(bool))]
[GenerateImplementation(typeof(BoundingBox3D))]
[GenerateImplementation(typeof(Color))]
[GenerateImplementation(typeof(NullableWrapperOfStruct<DateTime>))]
[GenerateImplementation(typeof(Distance))]
[GenerateImplementation(typeof(double))]
[GenerateImplementation(typeof(GraphicSymbolPath))]
public partial class EnumerableToStringFunction
{ }
