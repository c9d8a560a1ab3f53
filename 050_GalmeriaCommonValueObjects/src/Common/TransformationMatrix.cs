using System;
using Galmeria.Common.InternationalSystemOfUnits;
using JetBrains.Annotations;

namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    ///     Матрица трансформации 3x3 в однородных координатах, в формате column-major.
    /// </summary>
    [PublicAPI]
    public sealed partial class TransformationMatrix : IEquatable<TransformationMatrix>, IEquatable<TransformationMatrixStruct>
    {

        /// <summary>
        ///     Единичная нормализованная матрица.
        /// </summary>
        public static TransformationMatrix Identity = TransformationMatrixStruct.Identity;

        /// <summary>
        /// The class only wraps the struct, so every operation is forwarded and returns a new
        /// instance through the implicit conversion.
        /// </summary>
        private readonly TransformationMatrixStruct _matrix;

        /// <summary>
        ///     Матрица трансформации 3x3 в однородных координатах, в формате column-major.
        /// </summary>
        /// <param name="translation">
        ///     Положение начала нового координатного пространства в текущей системе координат,
        ///     однородные координаты нового центра.
        /// </param>
        /// <param name="xAxis">Новый базис, ось X координатного пространства нормированная в однородных координатах.</param>
        /// <param name="yAxis">Новый базис, ось Y координатного пространства нормированная в однородных координатах.</param>
        /// <param name="zAxis">Новый базис, ось Z координатного пространства нормированная в однородных координатах.</param>
        public TransformationMatrix(in Position3D translation, in Vector3 xAxis, in Vector3 yAxis, in Vector3 zAxis)
        {
            // Axes become the columns of the linear part, in X, Y, Z order.
            _matrix = new TransformationMatrixStruct(in translation, in xAxis, in yAxis, in zAxis);
        }

        private TransformationMatrix(in Matrix3 transform, in Position3D translation)
        {
            _matrix = new TransformationMatrixStruct(in transform, in translation);
        }

        private TransformationMatrix(in TransformationMatrixStruct matrix)
        {
            _matrix = matrix;
        }

        /// <summary>
        ///     Расположение начала координат исходной системы в новом координатном пространстве.
        /// </summary>
        public Position3D Translation => _matrix.Translation;

        /// <summary>
        ///     Определитель матрицы.
        /// </summary>
        public double Determinant => _matrix.Determinant;

        /// <inheritdoc cref="ValueType.Equals(object)" />
        public static bool operator ==(TransformationMatrix left, TransformationMatrix right)
        {
            // Two nulls are equal through ReferenceEquals; a null left and a non-null right give
            // false because ?. yields null.
            return ReferenceEquals(left, right) || left?.Equals(right) == true;
        }

        /// <inheritdoc cref="ValueType.Equals(object)" />
        public static bool operator !=(TransformationMatrix left, TransformationMatrix right)
        {
            return !(left == right);
        }
        
        /// <summary>
        ///     Реализация жесткого равенства.
        /// </summary>
        /// <param name="other">Матрица для сравнения.</param>
        /// <returns>True если матрицы равны.</returns>
        public bool Equals(TransformationMatrix other)
        {
            // A null is never equal to an instance.
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality is the struct's exact comparison of translation and linear part.
            return _matrix.Equals(other._matrix);
        }

        /// <inheritdoc cref="Equals(TransformationMatrixStruct)" />
        public bool Equals(TransformationMatrixStruct other)
        {
            // Allows comparing a class instance directly with a struct value.
            return _matrix.Equals(other);
        }
        
        /// <inheritdoc cref="ValueType.Equals(object)" />
        public override bool Equals(object obj)
        {
            // A boxed struct is handled as well, so a class instance can equal a boxed struct.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj switch
            {
                TransformationMatrixStruct matrix => Equals(matrix),
                TransformationMatrix matrix => Equals(matrix),
                _ => false
            };
        }

        /// <inheritdoc cref="ValueType.GetHashCode()" />
        public override int GetHashCode()
        {
            // Uses the struct's hash so that equal class and struct values hash the same.
            return _matrix.GetHashCode();
        }

        /// <inheritdoc cref="ValueType.ToString()" />
        public override string ToString()
        {
            return _matrix.ToString();
        }
        
        /// <summary>
        ///     Определить положение вектора X новой оси координат в пространстве исходной системы координат.
        /// </summary>
        /// <returns>Положение вектора X новой оси координат в пространстве исходной системы координат.</returns>
        [JetBrains.Annotations.Pure]
        public Vector3 XAxis()
        {
            return _matrix.XAxis();
        }

        /// <summary>
        ///     Определить положение вектора Y новой оси координат в пространстве исходной системы координат.
        /// </summary>
        /// <returns>Положение вектора Y новой оси координат в пространстве исходной системы координат.</returns>
        [JetBrains.Annotations.Pure]
        public Vector3 YAxis()
        {
            return _matrix.YAxis();
        }

        /// <summary>
        ///     Определить положение вектора Z новой оси координат в пространстве исходной системы координат.
        /// </summary>
        /// <returns>Положение вектора Z новой оси координат в пространстве исходной системы координат.</returns>
        [JetBrains.Annotations.Pure]
        public Vector3 ZAxis()
        {
            return _matrix.ZAxis();
        }

        /// <summary>
        ///     Повернуть <see cref="TransformationMatrix" /> вокруг своего центра с учетом указанной оси.
        /// </summary>
        /// <param name="axis">Ось вращения.</param>
        /// <param name="angle">Угол вращения.</param>
        /// <returns>Новая матрица трансформации с измененными значениями базиса.</returns>
        [JetBrains.Annotations.Pure]
        public TransformationMatrix RotateCoordinateSystem(in Vector3 axis, Angle angle)
        {
            // The translation is kept; only the basis axes turn.
            TransformationMatrixStruct matrixStruct = _matrix.RotateCoordinateSystem(in axis, angle);
            
            // The implicit conversion wraps the struct result in a new class instance.
            return matrixStruct;
        }

        /// <summary>
        ///     Повернуть <see cref="TransformationMatrix" /> с учетом переданных точки и оси вращения.
        /// </summary>
        /// <param name="center">Центр вращения.</param>
        /// <param name="axis">Ось вращения.</param>
        /// <param name="angle">Угол вращения.</param>
        /// <returns>Новая матрица трансформации с измененными значениями положения и базиса.</returns>
        [JetBrains.Annotations.Pure]
        public TransformationMatrix RotateCoordinateSystem(in Position3D center, in Vector3 axis, Angle angle)
        {
            // The centered overload lives in the struct, so this just forwards.
            TransformationMatrixStruct matrixStruct = _matrix.RotateCoordinateSystem(in center, in axis, angle);
            
            return matrixStruct;
        }

        /// <summary>
        ///     Перевернуть <see cref="TransformationMatrix" /> вокруг оси X.
        /// </summary>
        /// <returns>Новая матрица трансформации с инвернутыми Y и Z базисами.</returns>
        [Pure]
        public TransformationMatrix RevertZDirectionAroundX()
        {
            // Flipping both Y and Z keeps the determinant sign, so this is a rotation by Pi around
            // X, not a reflection.
            TransformationMatrixStruct matrixStruct = _matrix.RevertZDirectionAroundX();
            
            return matrixStruct;
        }

        /// <summary>
        ///     Получить обращенную матрицу трансформации.
        /// </summary>
        /// <returns>Новая матрица приведения к базису координат с измененными значениями положения и базиса.</returns>
        [Pure]
        public TransformationMatrix Inverse()
        {
            // The struct does not check for a zero determinant; singular matrices are forwarded as
            // they are.
            TransformationMatrixStruct matrixStruct = _matrix.Inverse();
            
            return matrixStruct;
        }
        
        /// <summary>
        ///     В неявный оператор приведения <see cref="TransformationMatrixStruct" /> до <see cref="TransformationMatrix" />.
        /// </summary>
        /// <param name="matrixStruct">Матрица трансформации 3x3 в однородных координатах, в формате column-major.</param>
        /// <returns>Неизменяемый экземпляр матрицы трансформиции.</returns>
        public static implicit operator TransformationMatrix(in TransformationMatrixStruct matrixStruct)
        {
            // Every forwarding method above relies on this conversion to return the class type.
            return new TransformationMatrix(in matrixStruct);
        }
        
        /// <summary>
        ///     В неявный оператор приведения <see cref="TransformationMatrix" /> до <see cref="TransformationMatrixStruct" />.
        /// </summary>
        /// <param name="matrixStruct">Матрица трансформации 3x3 в однородных координатах, в формате column-major.</param>
        /// <returns>Ссылка на неизменяемый экземпляр матрицы трансформиции.</returns>
        public static implicit operator TransformationMatrixStruct(TransformationMatrix matrixStruct)
        {
            // A null class instance has no struct to return, so it throws instead of producing a
            // default struct.
            Guard.ThrowIf.Argument.IsNull(matrixStruct, nameof(matrixStruct));
            return matrixStruct._matrix;
        }
    }
}
