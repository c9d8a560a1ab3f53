using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using JetBrains.Annotations;
using Galmeria.Extensions;

namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    ///     Матрица трансформации 3x3 в однородных координатах с неизменяемым состоянием.
    /// </summary>
    [PublicAPI]
    public readonly partial struct TransformationMatrixStruct : IEquatable<TransformationMatrixStruct>,
                                                                IEquatable<TransformationMatrix>
    {
        /// <summary>
        /// Size of the linear part; it also bounds the indices used in ToString and
        /// CrossDiagonalsComposition.
        /// </summary>
        private const int Dimension = 3;

        /// <summary>
        ///     Базовое смещение единичной матрицы трансформации 3x3 в однородных координатах, в формате column-major.
        /// </summary>
        public static TransformationMatrixStruct Identity =
            new(in Position3D.Zero, in Vector3.XAxis, in Vector3.YAxis, in Vector3.ZAxis);

        /// <summary>
        /// Column-major: columns are the X, Y, Z basis axes.
        /// </summary>
        private readonly Matrix3 _transform;

        /// <summary>
        ///     Единичная матрица трансформации 3x3 в однородных координатах, в формате column-major.
        /// </summary>
        /// <param name="translation">
        ///     Положение начала нового координатного пространства в текущей системе координат,
        ///     однородные координаты нового центра.
        /// </param>
        /// <param name="xAxis">Новый базис, ось X координатного пространства.</param>
        /// <param name="yAxis">Новый базис, ось Y координатного пространства.</param>
        /// <param name="zAxis">Новый базис, ось Z координатного пространства.</param>
        public TransformationMatrixStruct(in Position3D translation, in Vector3 xAxis, in Vector3 yAxis,
                                          in Vector3 zAxis)
        {
            // Columns are taken in order, so XAxis(), YAxis() and ZAxis() return these arguments.
            _transform = Matrix3.FromColumns(xAxis, yAxis, zAxis);

            Translation = translation;
        }

        /// <summary>
        /// Takes a prepared linear part directly, as Inverse needs.
        /// </summary>
        internal TransformationMatrixStruct(in Matrix3 transform, in Position3D translation)
        {
            _transform = transform;

            Translation = translation;
        }

        /// <summary>
        ///     Расположение начала координат исходной системы в новом координатном пространстве.
        /// </summary>
        public Position3D Translation { get; }

        /// <summary>
        ///     Определитель матрицы.
        /// </summary>
        public double Determinant => _transform.Determinant();

        /// <summary>
        ///     Перевод однородных координат объекта в координатную матрицу 3x3 с трансляцией в
        ///     формате column-major.
        /// </summary>
        /// <param name="position">Вектор с геометрическими характеристиками пространства.</param>
        /// <param name="matrix">Матрица трансформации.</param>
        /// <returns>Вектор с эффективным значением <see cref="Meter" />.</returns>
        /// <remarks>
        ///     Методы называются обратными, а не приближенными, так как
        ///     вместо матриц 4x4, умножаемых на векторы одной парой типов, используются
        ///     координатные пары векторов 3-го порядка и 3x3 матрицы трансформации в однородных
        ///     координатах с трансляцией.
        /// </remarks>
        public static Position3D operator *(in Position3D position, in TransformationMatrixStruct matrix)
        {
            // Shortcut for Identity: the position is returned unchanged, skipping unit conversions
            // and their rounding.
            if (matrix.Equals(Identity))
            {
                return position;
            }

            Matrix3 linear = matrix._transform;
            Position3D translation = matrix.Translation;

            // Positions are converted to plain meters so that the matrix can be applied with
            // doubles.
            double x = ValueObjectsAccess.Meter.ValueInMeter(position.X);
            double y = ValueObjectsAccess.Meter.ValueInMeter(position.Y);
            double z = ValueObjectsAccess.Meter.ValueInMeter(position.Z);

            double translationX = ValueObjectsAccess.Meter.ValueInMeter(translation.X);
            double translationY = ValueObjectsAccess.Meter.ValueInMeter(translation.Y);
            double translationZ = ValueObjectsAccess.Meter.ValueInMeter(translation.Z);

            // Result = translation + column0*x + column1*y + column2*z. For example, with identity
            // axes and translation (1, 0, 0), (2, 3, 4) maps to (3, 3, 4).
            double outX = translationX + linear.E02 * z + linear.E01 * y + linear.E00 * x;
            double outY = translationY + linear.E12 * z + linear.E11 * y + linear.E10 * x;
            double outZ = translationZ + linear.E22 * z + linear.E21 * y + linear.E20 * x;

            return new Position3D(ValueObjectsAccess.Meter.FromMeter(outX), ValueObjectsAccess.Meter.FromMeter(outY),
                                  ValueObjectsAccess.Meter.FromMeter(outZ));
        }

        /// <summary>
        ///     Перевод однородных координат объекта в координатную матрицу 3x3 без трансляции
        ///     в формате column-major.
        /// </summary>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <param name="matrix">Матрица трансформации.</param>
        /// <returns>Безразмерный вектор.</returns>
        /// <remarks>
        ///     Методы называются обратными, а не приближенными, так как
        ///     вместо матриц 4x4, умножаемых на векторы одной парой типов, используются
        ///     координатные пары векторов 3-го порядка и 3x3 матрицы трансформации в однородных
        ///     координатах с трансляцией.
        /// </remarks>
        public static Vector3 operator *(in Vector3 vector, in TransformationMatrixStruct matrix)
        {
            (double m11, double m21, double m31, double m12, double m22, double m32, double m13, double m23, double m33) =
            matrix.GetData();

            // No translation is added: a direction vector is only turned and scaled.
            double outX = m11 * vector.X + m12 * vector.Y + m13 * vector.Z;
            double outY = m21 * vector.X + m22 * vector.Y + m23 * vector.Z;
            double outZ = m31 * vector.X + m32 * vector.Y + m33 * vector.Z;

            return new Vector3(outX, outY, outZ);
        }

        /// <summary>
        /// Tuple order is column by column; the deconstruction in the operators names the parts by
        /// column.
        /// </summary>
        [Pure]
        private (double m00, double m10, double m20, double m01, double m11, double m21, double m02, double m12,
            double m22) GetData()
        {
            return (_transform.E00, _transform.E10, _transform.E20,
                    _transform.E01, _transform.E11, _transform.E21,
                    _transform.E02, _transform.E12, _transform.E22);
        }

        /// <summary>
        ///     Перевод однородных координат объекта в координатную матрицу 3x3 без трансляции
        ///     в формате column-major.
        /// </summary>
        /// <param name="vector">Вектор с геометрическими характеристиками пространства.</param>
        /// <param name="matrix">Матрица трансформации.</param>
        /// <remarks>
        ///     Методы называются обратными, а не приближенными, так как
        ///     вместо матриц 4x4, умножаемых на векторы одной парой типов, используются
        ///     координатные пары векторов 3-го порядка и 3x3 матрицы трансформации в однородных
        ///     координатах с трансляцией.
        /// </remarks>
        public static SpaceVector operator *(in SpaceVector vector, in TransformationMatrixStruct matrix)
        {
            (double m11, double m21, double m31, double m12, double m22, double m32, double m13, double m23, double m33) =
            matrix.GetData();

            // Same linear mapping as for Vector3, with Meter components and no translation.
            Meter outX = m11 * vector.X + m12 * vector.Y + m13 * vector.Z;
            Meter outY = m21 * vector.X + m22 * vector.Y + m23 * vector.Z;
            Meter outZ = m31 * vector.X + m32 * vector.Y + m33 * vector.Z;

            return new SpaceVector(outX, outY, outZ);
        }

        /// <inheritdoc cref="ValueType.Equals(object)" />
        public static bool operator ==(in TransformationMatrixStruct left, in TransformationMatrixStruct right)
        {
            // Delegates to exact Equals, so no tolerance is applied.
            return left.Equals(right);
        }
        
        /// <inheritdoc cref="Equals(TransformationMatrix)" />
        public bool Equals(TransformationMatrixStruct other)
        {
            // Exact comparison; a rotation followed by its reverse may not compare equal because
            // of rounding.
            return Translation.Equals(other.Translation) && _transform.Equals(other._transform);
        }

        /// <inheritdoc cref="IEquatable{T}.Equals(T)" />
        public bool Equals(TransformationMatrix other)
        {
            // For a null class instance this is false, and otherwise the comparison goes back to
            // the wrapped struct.
            return other?.Equals(this) == true;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            return obj switch
            {
                TransformationMatrixStruct matrix => Equals(matrix),
                TransformationMatrix matrix => Equals(matrix),
                _ => false
            };
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Must stay consistent with Equals, which compares the same two parts.
                return (_transform.GetHashCode() * 397) ^ Translation.GetHashCode();
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            var stringBuilder = new System.Text.StringBuilder();

            stringBuilder.AppendLine();

            // Prints _transform[j, i], so each printed line is one column, matching the
            // column-major layout.
            for (var i = 0; i < Dimension; i++)
            {
                for (var j = 0; j < Dimension; j++)
                {
                    stringBuilder.Append($"{_transform[j, i]} ");
                }

                stringBuilder.AppendLine();
            }

            stringBuilder.AppendLine($"{nameof(Translation)}: {Translation}");

            return stringBuilder.ToString();
        }

        /// <summary>
        ///     Определить положение вектора X новой оси координат в пространстве исходной системы координат.
        /// </summary>
        /// <returns>Положение вектора X новой оси координат в пространстве исходной системы координат.</returns>
        [JetBrains.Annotations.Pure]
        public Vector3 XAxis()
        {
            return _transform.GetFirstColumn();
        }

        /// <summary>
        ///     Определить положение вектора Y новой оси координат в пространстве исходной системы координат.
        /// </summary>
        /// <returns>Положение вектора Y новой оси координат в пространстве исходной системы координат.</returns>
        [JetBrains.Annotations.Pure]
        public Vector3 YAxis()
        {
            return _transform.GetSecondColumn();
        }

        /// <summary>
        ///     Определить положение вектора Z новой оси координат в пространстве исходной системы координат.
        /// </summary>
        /// <returns>Положение вектора Z новой оси координат в пространстве исходной системы координат.</returns>
        [JetBrains.Annotations.Pure]
        public Vector3 ZAxis()
        {
            return _transform.GetThirdColumn();
        }

        /// <summary>
        ///     Повернуть <see cref="TransformationMatrixStruct" /> вокруг своего центра с учетом указанной оси.
        /// </summary>
        /// <param name="axis">Ось вращения.</param>
        /// <param name="angle">Угол вращения.</param>
        /// <returns>Новая матрица трансформации с измененными значениями базиса.</returns>
        [JetBrains.Annotations.Pure]
        public TransformationMatrixStruct RotateCoordinateSystem(in Vector3 axis, Angle angle)
        {
            // Each axis is turned about an axis through the origin; the translation is not moved.
            // A zero axis throws from Rotate.
            Vector3 x = XAxis().Rotate(axis, angle);
            Vector3 y = YAxis().Rotate(axis, angle);
            Vector3 z = ZAxis().Rotate(axis, angle);

            return new TransformationMatrixStruct(Translation, x, y, z);
        }

        /// <summary>
        ///     Перевернуть <see cref="TransformationMatrixStruct" /> вокруг оси X.
        /// </summary>
        /// <returns>Новая матрица трансформации с инвернутыми Y и Z базисами.</returns>
        [JetBrains.Annotations.Pure]
        public TransformationMatrixStruct RevertZDirectionAroundX()
        {
            Position3D position3D = Translation;
            Vector3 x = XAxis();
            // Negating Y and Z is a turn by Pi around X, so the handedness is kept.
            Vector3 y = -YAxis();
            Vector3 z = -ZAxis();

            return new TransformationMatrixStruct(position3D, x, y, z);
        }

        /// <summary>
        ///     Получить обращенную матрицу трансформации.
        /// </summary>
        /// <returns>Новая матрица приведения к базису координат с измененными значениями базиса.</returns>
        [JetBrains.Annotations.Pure]
        public TransformationMatrixStruct Inverse()
        {
            // A singular matrix gives infinity here and non-finite translation components; nothing
            // checks for it.
            double invertedDeterminant = 1.0 / _transform.Determinant();
            Matrix3 linear = _transform.Inverse();

            // The new translation is -R^-1 * t written through cofactors of the linear part
            // multiplied by t, then divided by the determinant.
            Meter x = -CrossDiagonalsComposition(1, 2) * invertedDeterminant;
            Meter y = CrossDiagonalsComposition(0, 2) * invertedDeterminant;
            Meter z = -CrossDiagonalsComposition(0, 1) * invertedDeterminant;

            var translation = new Position3D(x, y, z);

            return new TransformationMatrixStruct(in linear, in translation);
        }

        /// <summary>
        /// Sums products of two linear entries taken from the two given columns with one
        /// translation component each, giving one cofactor-style term of the inverse translation.
        /// </summary>
        private Meter CrossDiagonalsComposition(int firstColumn, int secondColumn)
        {
            // Indices must be 0..2; Inverse only passes the pairs (1,2), (0,2) and (0,1).
            Guard.ThrowIf.Precondition.Failed(firstColumn >= 0 && firstColumn < Dimension,
                                              "Illegal row number {0}.", firstColumn);

            Guard.ThrowIf.Precondition.Failed(secondColumn >= 0 && secondColumn < Dimension,
                                              "Illegal row number {0}.", secondColumn);

            Meter x = Translation.X;
            Meter y = Translation.Y;
            Meter z = Translation.Z;

            return _transform[0, firstColumn] * _transform[1, secondColumn] * z +
                   _transform[0, secondColumn] * _transform[2, firstColumn] * y +
                   _transform[1, firstColumn] * _transform[2, secondColumn] * x -
                   _transform[1, secondColumn] * _transform[2, firstColumn] * x -
                   _transform[0, secondColumn] * _transform[1, firstColumn] * z -
                   _transform[0, firstColumn] * _transform[2, secondColumn] * y;
        }
    }
}
