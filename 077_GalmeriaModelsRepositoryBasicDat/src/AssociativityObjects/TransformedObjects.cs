/*
 * Groups transformed traces and joints into one immutable record; Empty shares two zero-length
 * arrays for callers with nothing to carry.
 */
using System;
using System.Collections.Generic;

namespace Galmeria.ModelsRepository.BasicData.AssociativityObjects;

public sealed record TransformedObjects(IReadOnlyList<TransformedTrace> Traces, IReadOnlyList<TransformedJoint> Joints) {
    public static readonly TransformedObjects Empty = new(Array.Empty<TransformedTrace>(), Array.Empty<TransformedJoint>());
}
