/*
 * Signals that a KD-tree insertion met an existing node at identical coordinates.
 */
using System;

namespace Galmeria.Common.ValueObjects.Geometry.KdTree;

public sealed class DuplicateNodeException : Exception
{
    internal DuplicateNodeException() : base("Cannot Add Node With Duplicate Coordinates")
    {
    }
}
