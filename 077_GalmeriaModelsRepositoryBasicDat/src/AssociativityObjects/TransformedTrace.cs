/*
 * Record pairing a product instance id with begin and end connection-point parameters and begin
 * and end axis positions.
 */
using Galmeria.ModelsRepository.DataProvider;
using Galmeria.Common.ValueObjects.Common;

namespace Galmeria.ModelsRepository.BasicData.AssociativityObjects;

public sealed record TransformedTrace(
    ProductInstanceId Id,
    ConnectionPointParameters BeginTrace,
    ConnectionPointParameters EndTrace,
    Position3D BeginAxis,
    Position3D EndAxis
);
