using System;
using Galmeria.ModelsRepository.DataProvider;

namespace Galmeria.Geometry.Axes
{
    /// <summary>
    /// Задаёт универсальный идентификатор элемента стыковки вместе с его типом.
    /// </summary>
    public sealed class JointElementProduct : IEquatable<JointElementProduct>
    {
        /// <summary>
        /// Конструктор для иницализации.
        /// </summary>
        /// <param name="id">Универсальный идентификатор</param>
        /// <param name="jointElementType">Тип элемента стыковки</param>
        public JointElementProduct(ProductId id, JointElementType jointElementType)
        {
            Id = id;
            JointElementType = jointElementType;
        }

        /// <summary>
        /// Универсальный идентификатор элемента стыковки.
        /// </summary>
        public ProductId Id { get; }

        /// <summary>
        /// Тип элемента стыковки.
        /// </summary>
        public JointElementType JointElementType { get; }

        /// <inheritdoc />
        public bool Equals(JointElementProduct other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality needs both the identifier and the type, so one identifier with two types
            // gives two distinct products.
            return Id.Equals(other.Id) && JointElementType == other.JointElementType;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || obj is JointElementProduct other && Equals(other);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // The hash mixes both fields like Equals, so equal products hash alike; unchecked
                // lets the multiply wrap on overflow.
                return (Id.GetHashCode() * 397) ^ (int) JointElementType;
            }
        }
    }
}
