/*
 * Holds one evaluated field value, its runtime type and optional range values.
 */
using System;
using Galmeria.CommonValueObjects;
using Galmeria.Functional;

namespace Galmeria.ModelsRepository.Implementation.ObjectsProperties;

internal sealed record EvaluatedValue(
    object? Value,
    Type RealType,
    Optional<RangeValues> RangeValues);
