/*
 * An immutable value describing a connection point: a placement matrix plus the section's profile,
 * width, height and alignment slot count. Every constructor ends in the five-argument one, which
 * is the only place IsInitialized becomes true, so only a default value is uninitialized. The
 * reorientation methods (reverse, transform, move) never mutate; each builds a new matrix and
 * returns a fresh value carrying the same section data. Equality treats two uninitialized values
 * as equal and never equates an initialized value with an uninitialized one.
 */
using Galmeria.ModelsRepository.DataProvider;

using Galmeria.Common.CodeConventions.Attributes;
using Galmeria.Common.ValueObjects.Common;

using static Galmeria.Common.ValueObjects.Common.TransformationMatrix;

namespace Galmeria.ModelsRepository.BasicData
{
    /// <summary>
    /// A default instance has every field at its default and IsInitialized false, so callers must
    /// check the flag before reading Matrix or the sizes.
    /// </summary>
    [StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
    public readonly struct ConnectionPointParameters: IConnectionPoint, IEquatable<ConnectionPointParameters>
    {
        /// <summary>
        /// Starts from the identity matrix, so the point sits at the origin facing local Z; the
        /// slot count comes from GetActualAlignmentSlotsCount rather than a stored field.
        /// </summary>
        public ConnectionPointParameters(ISpaceConnectionPoint connection):
            this(Identity, connection.Profile, connection.Width, connection.Height, connection.GetActualAlignmentSlotsCount())
        {
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        }

        public ConnectionPointParameters(TransformationMatrix transformationMatrix, IConnectionPoint connection):
            this(transformationMatrix, connection.Profile, connection.Width, connection.Height, connection.GetActualAlignmentSlotsCount())
        {
            Guard.ThrowIf.Argument.IsNull(transformationMatrix, nameof(transformationMatrix));
            Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        }

        public ConnectionPointParameters(TransformationMatrix matrix, PipeProfileType profile, Length width, Length height, uint alignmentSlotCount)
        {
            Guard.ThrowIf.Argument.IsNull(height, nameof(height));
            Guard.ThrowIf.Argument.IsNull(width, nameof(width));
            Guard.ThrowIf.Argument.IsNull(matrix, nameof(matrix));

            Matrix = matrix;
            Profile = profile;
            Width = width;
            Height = height;
            AlignmentSlotCount = alignmentSlotCount;
            // Set last and only here, so any value produced by a constructor reports itself
            // initialized.
            IsInitialized = true;
        }

        public Position3D Position => Matrix.Translation;

        public Vector3 Direction => Matrix.ZAxis();

        public TransformationMatrix Matrix { get; }

        public PipeProfileType Profile { get; }

        public Length Width { get; }

        public Length Height { get; }

        public uint AlignmentSlotCount { get; }

        public bool IsInitialized { get; }


        /// <summary>
        /// Развернуть соединение в другую сторону с сохранением ориентации отводов
        /// ИМЕННО ТАК, А НЕ ПРОСТО ВЫЧИСЛЯТЬ ОТРИЦАТЕЛЬНЫЙ КВАТЕРНИОН, ЧТОБЫ СОХРАНИТЬ ПОВОРОТ ОТВОДОВ
        /// </summary>
        public ConnectionPointParameters RevertZDirectionAroundY()
        {
            // The position is kept, and only the axes change.
            var position = Matrix.Translation;
            // Negating X and Z while keeping Y is a half turn about the local Y axis: two sign
            // flips keep the frame's handedness, whereas flipping only Z would mirror it.
            var xAxis = -Matrix.XAxis();
            var yAxis = Matrix.YAxis();
            var zAxis = -Matrix.ZAxis();
            var newMatrix = new TransformationMatrix(position, xAxis, yAxis, zAxis);
            return new ConnectionPointParameters(newMatrix, Profile, Width, Height, AlignmentSlotCount);
        }

        public ConnectionPointParameters Transform(TransformationMatrix transformation)
        {
            Guard.ThrowIf.Argument.IsNull(transformation, nameof(transformation));
            // The given transformation is multiplied on the left of the current matrix; matrix
            // products do not commute, so swapping the operands would give a different placement.
            return new ConnectionPointParameters(transformation * Matrix, Profile, Width, Height, AlignmentSlotCount);
        }

        public ConnectionPointParameters ChangeTranslation(in Position3D translation)
        {
            // All three axes are copied unchanged, so only the origin moves and the orientation
            // stays as it was.
            var xAxis = Matrix.XAxis();
            var yAxis = Matrix.YAxis();
            var zAxis = Matrix.ZAxis();
            return new ConnectionPointParameters(new TransformationMatrix(translation, xAxis, yAxis, zAxis), Profile, Width, Height, AlignmentSlotCount);
        }

        public bool Equals(ConnectionPointParameters other)
        {
            // Two default values compare equal, which keeps == reflexive for uninitialized
            // structs.
            if (!other.IsInitialized && !IsInitialized)
            {
                return true;
            }
            // Exactly one side is uninitialized here, so the fields are not compared.
            if (!other.IsInitialized || !IsInitialized)
            {
                return false;
            }
            return Matrix.Equals(other.Matrix) &&
                Profile == other.Profile &&
                Width.Equals(other.Width) &&
                Height.Equals(other.Height) &&
                AlignmentSlotCount == other.AlignmentSlotCount;
        }

        public override bool Equals(object? obj)
        {
            return obj is ConnectionPointParameters parameters && Equals(parameters);
        }

        /// <summary>
        /// Hashes the same five fields that Equals compares, so equal initialized values share a
        /// hash; two default values also hash alike because all their fields are equal.
        /// </summary>
        public override int GetHashCode() =>
            HashCode.Combine(Matrix, (int)Profile, Width, Height, AlignmentSlotCount);

        public static bool operator ==(ConnectionPointParameters left, ConnectionPointParameters right) =>
            left.Equals(right);

        public static bool operator !=(ConnectionPointParameters left, ConnectionPointParameters right) =>
            !left.Equals(right);
    }
}
