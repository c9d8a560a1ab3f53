/*
 * Pairs a connection point's parameters with its global position matrix in an immutable,
 * value-equal record struct.
 */
namespace Galmeria.ModelRepository.CommonFamilyHelpers.GraphicSymbols;

using System.Diagnostics.CodeAnalysis;
using ModelsRepository.BasicData;
using Galmeria.Common.ValueObjects.Common;

public readonly record struct ConnectionPointWithPosition(
    in ConnectionPointParameters ConnectionPoint,
    in TransformationMatrixStruct GlobalPosition)
{
}
