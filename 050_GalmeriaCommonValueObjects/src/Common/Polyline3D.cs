/*
 * A sequence of 3D vertices that records at construction whether it is closed, meaning its first
 * and last vertices coincide within Meter.Epsilon. Equality compares vertices exactly and in
 * order, and the hash combines every vertex hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Galmeria.Common.InternationalSystemOfUnits;

namespace Galmeria.Common.ValueObjects.Common
{
    [PublicAPI]
    public sealed class Polyline3D : IEquatable<Polyline3D>
    {
        public Polyline3D(IReadOnlyList<Position3D> vertices)
        {
            Guard.ThrowIf.Argument.IsNullOrEmpty(vertices, nameof(vertices));

            Vertices = vertices;
            
            // A single vertex is never closed; with two or more vertices, the two ends are
            // compared with a Meter.Epsilon tolerance.
            IsClosed = Vertices.Count >= 2 && Vertices.First().Equals(Vertices.Last(), Meter.Epsilon);
        }

        public IReadOnlyList<Position3D> Vertices { get; }
        public bool IsClosed { get; }

        /// <summary>
        /// Expects a non-empty list, since the first vertex is always taken.
        /// </summary>
        private static IReadOnlyList<Position3D> RemoveEqualNeighborVertices(IReadOnlyList<Position3D> vertices)
        {
            var result = new List<Position3D>
            {
                vertices[0]
            };

            for (int i = 1; i < vertices.Count; i++)
            {
                Position3D vertex = vertices[i];

                // Each vertex is compared with its predecessor in the input, not with the last one
                // kept. So points at 0, 0.6ε and 1.2ε collapse to the first alone.
                if (!vertex.Equals(vertices[i - 1], Meter.Epsilon))
                {
                    result.Add(vertices[i]);
                }
            }

            return result;
        }

        public bool Equals(Polyline3D? other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Vertices.SequenceEqual(other.Vertices);
        }

        public override bool Equals(object? obj)
        {
            return ReferenceEquals(this, obj) || obj is Polyline3D other && Equals(other);
        }

        public override int GetHashCode()
        {
            // Multiplication binds before XOR, so each vertex hash is scaled by 397 and XORed in
            // regardless of its position. Reordered vertices therefore share a hash while still
            // comparing unequal.
            return Vertices.Aggregate(0, (current, vertex) => current ^ vertex.GetHashCode() * 397);
        }
    }
}
