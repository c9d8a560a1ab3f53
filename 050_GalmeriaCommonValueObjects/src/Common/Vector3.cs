using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using JetBrains.Annotations;
using Galmeria.Extensions;

// ReSharper disable InconsistentNaming

namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    ///     Безразмерный не нормализованный трехмерный вектор с числовой осью в X, Y, Z координатах.
    /// </summary>
    /// <remarks>
    ///     Тип безразмерный, потому что в 3D конверт с учетом геометрических характеристик пространства — конструкция
    ///     невыразимо громоздкая и бессмысленная.
    ///     Без геометрические характеристики пространства находятся в <see cref="SpaceVector" />.
    /// </remarks>
    [PublicAPI]
    public readonly partial struct Vector3 : IEquatable<Vector3>
    {
        /// <summary>
        ///     Нулевой вектор.
        /// </summary>
        public static readonly Vector3 Zero = new(0, 0, 0);
        
        /// <summary>
        ///     Координатная ось в направлении X.
        /// </summary>
        /// <returns>Координатная ось в направлении X.</returns>
        public static readonly Vector3 XAxis = new(1, 0, 0);

        /// <summary>
        ///     Координатная ось в направлении Y.
        /// </summary>
        /// <returns>Координатная ось в направлении Y.</returns>
        public static readonly Vector3 YAxis = new(0, 1, 0);

        /// <summary>
        ///     Координатная ось в направлении Z.
        /// </summary>
        /// <returns>Координатная ось в направлении Z.</returns>
        public static readonly Vector3 ZAxis = new(0, 0, 1);

        /// <summary>
        ///     Проекция на координату X.
        /// </summary>
        public readonly double X;

        /// <summary>
        ///     Проекция на координату Y.
        /// </summary>
        public readonly double Y;

        /// <summary>
        ///     Проекция на координату Z.
        /// </summary>
        public readonly double Z;
      
        /// <summary>
        ///     Конструктор.
        /// </summary>
        /// <param name="x">Проекция на координату X.</param>
        /// <param name="y">Проекция на координату Y.</param>
        /// <param name="z">Проекция на координату Z.</param>
        public Vector3(double x, double y, double z)
        {
            // There is no validation: NaN, infinity and zero vectors are all accepted.
            X = x;
            Y = y;
            Z = z;
        }
        
        /// <summary>
        ///     Вычитание двух безразмерных векторов.
        /// </summary>
        /// <param name="left">Уменьшаемое.</param>
        /// <param name="right">Вычитатель.</param>
        /// <returns>Безразмерный вектор.</returns>
        public static Vector3 operator -(in Vector3 left, in Vector3 right)
        {
            return new Vector3(left.X - right.X, left.Y - right.Y, left.Z - right.Z);
        }

        /// <summary>
        ///     Унарный минус.
        /// </summary>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <returns>Безразмерный вектор.</returns>
        public static Vector3 operator -(in Vector3 vector)
        {
            return new Vector3(-vector.X, -vector.Y, -vector.Z);
        }

        /// <summary>
        ///     Сложение двух безразмерных векторов.
        /// </summary>
        /// <param name="left">Первое слагаемое.</param>
        /// <param name="right">Второе слагаемое.</param>
        /// <returns>Безразмерный вектор.</returns>
        public static Vector3 operator +(in Vector3 left, in Vector3 right)
        {
            return new Vector3(left.X + right.X, left.Y + right.Y, left.Z + right.Z);
        }

        /// <summary>
        ///     Умножение на скаляр.
        /// </summary>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <param name="scalar">Скаляр.</param>
        /// <returns>Безразмерный вектор.</returns>
        public static Vector3 operator *(in Vector3 vector, double scalar)
        {
            return new Vector3(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
        }

        /// <summary>
        ///     Умножение на скаляр.
        /// </summary>
        /// <param name="scalar">Скаляр.</param>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <returns>Безразмерный вектор.</returns>
        public static Vector3 operator *(double scalar, in Vector3 vector)
        {
            // Components are multiplied in vector-times-scalar order, so this gives the same
            // result as the other overload.
            return new Vector3(vector.X * scalar, vector.Y * scalar, vector.Z * scalar);
        }

        /// <summary>
        ///     В компоненты векторов записать скалярное отношения безразмерного вектора к указанному значению.
        /// </summary>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <param name="scalar">Значение.</param>
        /// <returns>Новые компоненты вектора.</returns>
        public static Vector3 operator /(in Vector3 vector, double scalar)
        {
            // Nothing checks for zero: dividing by 0.0 follows IEEE rules and gives infinities, or
            // NaN for a zero component.
            return new Vector3(vector.X / scalar, vector.Y / scalar, vector.Z / scalar);
        }

        /// <summary>
        ///     Получение 3D вектора с геометрическими характеристиками пространства.
        /// </summary>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <param name="distance"><see cref="Distance" />.</param>
        /// <returns>3D вектор с геометрическими характеристиками пространства.</returns>
        public static SpaceVector operator *(in Vector3 vector, Distance distance)
        {
            return new SpaceVector(vector.X * distance, vector.Y * distance, vector.Z * distance);
        }

        /// <summary>
        ///     Получение 3D вектора с геометрическими характеристиками пространства.
        /// </summary>
        /// <param name="distance"><see cref="Distance" />.</param>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <returns>3D вектор с геометрическими характеристиками пространства.</returns>
        public static SpaceVector operator *(Distance distance, in Vector3 vector)
        {
            return new SpaceVector(distance * vector.X, distance * vector.Y, distance * vector.Z);
        }

        /// <summary>
        ///     Получение 3D вектора с геометрическими характеристиками пространства.
        /// </summary>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <param name="length"><see cref="Length" />.</param>
        /// <returns>3D вектор с геометрическими характеристиками пространства.</returns>
        public static SpaceVector operator *(in Vector3 vector, Length length)
        {
            // Length must not be null, since each component product dereferences it.
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));

            return new SpaceVector(vector.X * length, vector.Y * length, vector.Z * length);
        }

        /// <summary>
        ///     Получение 3D вектора с геометрическими характеристиками пространства.
        /// </summary>
        /// <param name="length"><see cref="Length" />.</param>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <returns>3D вектор с геометрическими характеристиками пространства.</returns>
        public static SpaceVector operator *(Length length, in Vector3 vector)
        {
            // Same null check as the other order.
            Guard.ThrowIf.Argument.IsNull(length, nameof(length));

            return new SpaceVector(length * vector.X, length * vector.Y, length * vector.Z);
        }

        /// <summary>
        ///     Получение 3D вектора с геометрическими характеристиками пространства.
        /// </summary>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <param name="meter"><see cref="Galmeria.Common.InternationalSystemOfUnits.Meter" />.</param>
        /// <returns>3D вектор с геометрическими характеристиками пространства.</returns>
        public static SpaceVector operator *(in Vector3 vector, Meter meter)
        {
            return new SpaceVector(vector.X * meter, vector.Y * meter, vector.Z * meter);
        }

        /// <summary>
        ///     Получение 3D вектора с геометрическими характеристиками пространства.
        /// </summary>
        /// <param name="meter"><see cref="Galmeria.Common.InternationalSystemOfUnits.Meter" />.</param>
        /// <param name="vector">Безразмерный вектор.</param>
        /// <returns>3D вектор с геометрическими характеристиками пространства.</returns>
        public static SpaceVector operator *(Meter meter, in Vector3 vector)
        {
            return new SpaceVector(meter * vector.X, meter * vector.Y, meter * vector.Z);
        }

        /// <summary>
        ///     Длина вектора.
        /// </summary>
        /// <returns>Длина вектора.</returns>
        [Pure]
        public double Length()
        {
            // For example (3, 4, 0) gives 5.
            return Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        /// <summary>
        ///     Квадрат длины вектора.
        /// </summary>
        /// <returns>Квадрат длины вектора.</returns>
        [Pure]
        public double SquaredLength()
        {
            // This avoids the square root, which is useful when only comparing lengths.
            return X * X + Y * Y + Z * Z;
        }

        /// <summary>
        ///     Нормализовать вектор.
        /// </summary>
        /// <param name="strategy">Поведения при работе с нулевым входным вектором.</param>
        /// <param name="epsilon">Наименьший порог чувствительности, значение которого еще может отличаться от нуля.</param>
        /// <returns>Нормализованный вектор.</returns>
        /// <exception cref="DivideByZeroException">
        ///     <see cref="Length" /> входного вектора равен нулю, входной вектор пустой, операция
        ///     не определена.
        /// </exception>
        [Pure]
        public Vector3 Normalize(ZeroVectorStrategy strategy = ZeroVectorStrategy.Throw, double epsilon = 1e-05)
        {
            // The exact length is compared with epsilon, not the squared length, so epsilon is in
            // length units.
            double length = this.Length();

            if (length.IsZero(epsilon))
            {
                // A zero vector is handed to ZeroVectorHandler according to strategy; with Throw
                // this is where the documented DivideByZeroException comes from.
                return ZeroVectorHandler.Handle(strategy);
            }

            // Here length is above epsilon, so the divisions are finite for finite input.
            double x = X / length;
            double y = Y / length;
            double z = Z / length;

            return new Vector3(x, y, z);
        }
        
        /// <summary>
        ///     Вращать вокруг указанной оси.
        /// </summary>
        /// <param name="axis">Ось вращения.</param>
        /// <param name="angle">Угол вращения в радианах.</param>
        /// <param name="epsilon">Наименьший порог чувствительности, значение которого еще может отличаться от нуля.</param>
        /// <returns>Повернутый на заданный угол вектор.</returns>
        /// <exception cref="DivideByZeroException">
        ///     <see cref="Length" /> входной оси вращения равен нулю, входная ось вращения пустая,
        ///     операция не определена.
        /// </exception>
        [Pure]
        public Vector3 Rotate(in Vector3 axis, Angle angle, double epsilon = 1e-05)
        {
            // The quaternion rotation uses the half angle: q = (cos(a/2), axis*sin(a/2)).
            Angle halfAngle = angle * 0.5;


            // Предвычислим sin(a/2) и cos(a/2) с учетом направления ocи,
            // так как они далее будут использоваться для моделирования вращения при помощи кватернионов.
            double sinHalfAngle = Angle.Sin(halfAngle);
            double cosHalfAngle = Angle.Cos(halfAngle);

            // The axis must have unit length for the quaternion to be unit; a zero axis throws
            // through ZeroVectorStrategy.Throw.
            Vector3 normalizedAxis = axis.Normalize(ZeroVectorStrategy.Throw, epsilon);

            // (x, y, z) is the vector part of the unit quaternion, and cosHalfAngle is its scalar
            // part.
            double x = normalizedAxis.X * sinHalfAngle;
            double y = normalizedAxis.Y * sinHalfAngle;
            double z = normalizedAxis.Z * sinHalfAngle;

            // Матрица вращения через кватернион = M(q) и M(-q).
            // https://ru.wikipedia.org/wiki/Кватернионы_и_поворот_в_трёхмерном_пространстве#Вращение_вектора_на_кватернион

            return new Vector3(
                X * (1 - (y * y * 2) - (z * z * 2)) +
                Y * ((x * y * 2) - (cosHalfAngle * z * 2)) +
                Z * ((x * z * 2) + (cosHalfAngle * y * 2)),
                X * ((x * y * 2) + (cosHalfAngle * z * 2)) +
                Y * (1 - (x * x * 2) - (z * z * 2)) +
                Z * ((y * z * 2) - (cosHalfAngle * x * 2)),
                X * ((x * z * 2) - (cosHalfAngle * y * 2)) +
                Y * ((y * z * 2) + (cosHalfAngle * x * 2)) +
                Z * (1 - (x * x * 2) - (y * y * 2)));
        }

        /// <summary>
        ///     Векторное произведение.
        /// </summary>
        /// <param name="vector">Второй сомножитель векторного произведения.</param>
        /// <returns>Нормаль — безразмерный вектор.</returns>
        [Pure]
        public Vector3 CrossProduct(in Vector3 vector)
        {
            // Right-handed cross product; swapping operands flips the sign. For example XAxis ×
            // YAxis gives ZAxis.
            double x = Y * vector.Z - Z * vector.Y;
            double y = Z * vector.X - X * vector.Z;
            double z = X * vector.Y - Y * vector.X;

            return new Vector3(x, y, z);
        }

        /// <summary>
        ///     Скалярное произведение.
        /// </summary>
        /// <param name="vector">Второй сомножитель скалярного произведения.</param>
        /// <returns>Безразмерное значение.</returns>
        [Pure]
        public double DotProduct(in Vector3 vector)
        {
            // The order of the last term differs from the first two, but multiplication commutes,
            // so the value is the same.
            return X * vector.X + Y * vector.Y + vector.Z * Z;
        }

        /// <summary>
        ///     Скалярное произведение.
        /// </summary>
        /// <param name="vector">Второй сомножитель скалярного произведения.</param>
        /// <returns>Скалярное произведение двух 3D векторов.</returns>
        /// <remarks>
        ///     Безразмерный вектор умножается на вектор с геометрическими характеристиками пространства,
        ///     результат — вектор с геометрическими характеристиками пространства.
        /// </remarks>
        [Pure]
        public Meter DotProduct(in SpaceVector vector)
        {
            // Each term is a double times a Meter, so the sum is in Meter.
            return X * vector.X + Y * vector.Y + Z * vector.Z;
        }

        /// <summary>
        ///     Определить, является ли вектор нулевым.
        /// </summary>
        /// <param name="epsilon">Наименьший порог чувствительности, значение которого еще может отличаться от нуля.</param>
        /// <returns>
        ///     <c>true</c> — вектор нулевой; <c>false</c> — вектор ненулевой.
        /// </returns>
        [Pure]
        public bool IsZero(double epsilon = 1e-05)
        {
            // Compares the length, not each component, with epsilon.
            return this.Length().IsZero(epsilon);
        }

        /// <summary>
        ///     Вычислить <see cref="Angle" /> между векторами в трехмерном пространстве и с учетом разворота.
        /// </summary>
        /// <param name="other">Второй вектор, между которым вычисляется угол.</param>
        /// <param name="epsilon">Наименьший порог чувствительности, значение которого еще может отличаться от нуля.</param>
        /// <returns>
        ///     Значение <see cref="Angle" /> в диапазоне от
        ///     <see cref="Angle" /> — (<see cref="Angle.Minus180" />, <see cref="Angle.Plus180" />] .
        /// </returns>
        [Pure]
        public Angle SignedAngleTo(in Vector3 other, double epsilon = 1e-05)
        {
            // AngleTo is already in [0, Pi], so only the sign is decided below.
            Angle angle = AngleTo(other, epsilon);

            // At 0 and Pi the cross product is close to zero and its sign is meaningless, so the
            // unsigned value is returned; this keeps Pi positive, matching the (-180, 180] range.
            if (angle.Equals(Angle.Pi, Angle.Epsilon) || angle.Equals(Angle.Zero, Angle.Epsilon))
            {
                return angle;
            }

            // The sign comes from the sum of the cross components, which is the projection onto
            // (1,1,1), not onto a chosen normal. When the cross product is perpendicular to
            // (1,1,1), the sign of its first non-zero component is used instead.
            Vector3 cross = CrossProduct(in other);
            int sign = Math.Sign(cross.X + cross.Y + cross.Z);
            if (sign == 0)
            {
                sign = Math.Sign(cross.X != 0 ? cross.X : cross.Y != 0 ? cross.Y : cross.Z);
            }

            return sign * angle;
        }

        /// <summary>
        ///     Вычислить <see cref="Angle" /> между векторами в трехмерном пространстве.
        /// </summary>
        /// <param name="other">Второй вектор, между которым вычисляется угол.</param>
        /// <param name="epsilon">Наименьший порог чувствительности, значение которого еще может отличаться от нуля.</param>
        /// <returns>
        ///     Значение <see cref="Angle" /> — в диапазоне от [Zero, Pi].
        /// </returns>
        [Pure]
        public Angle AngleTo(in Vector3 other, double epsilon = 1e-05)
        {
            // CosAngleTo clamps to [-1, 1], so Acos never gets an out-of-range argument due to
            // rounding.
            return Angle.Acos(CosAngleTo(other, epsilon));
        }

        /// <summary>
        ///     Вычислить косинус угла между векторами в трехмерном пространстве.
        /// </summary>
        /// <param name="other">Второй вектор, между которым вычисляется угол.</param>
        /// <param name="epsilon">Наименьший порог чувствительности, значение которого еще может отличаться от нуля.</param>
        /// <returns>
        ///     Значение косинуса угла в диапазоне от [-1, 1].
        /// </returns>
        [Pure]
        public double CosAngleTo(in Vector3 other, double epsilon = 1e-05)
        {
            // Both lengths are computed once and reused for the zero test and the division.
            double thisLength = this.Length();
            double otherLength = other.Length();

            // If either vector is zero within epsilon, the cosine is reported as 1, so AngleTo
            // gives zero rather than failing.
            if (thisLength.IsZero(epsilon) || otherLength.IsZero(epsilon))
            {
                return 1;
            }

            // Clamping removes rounding overshoot such as 1.0000000002 for parallel vectors.
            return Math.Clamp(DotProduct(other) / (thisLength * otherLength), -1, 1);
        }

        /// <summary>
        ///     Определить сонаправленность вектора другому вектору.
        /// </summary>
        /// <param name="other">Другой вектор.</param>
        /// <param name="epsilon">Наименьший порог чувствительности, значение которого еще может отличаться от нуля.</param>
        /// <returns>
        ///     <c>true</c> — векторы сонаправлены; <c>false</c> — векторы не сонаправлены.
        /// </returns>
        [Pure]
        public bool IsCodirectional(in Vector3 other, double epsilon = 1e-05)
        {
            // Zero vectors are never codirectional. The cross product of two parallel vectors is
            // near zero, and a positive dot product then separates same direction from opposite.
            return !IsZero(epsilon)
                   && !other.IsZero(epsilon)
                   && CrossProduct(other).IsZero(epsilon)
                   && DotProduct(other) > 0;
        }

        /// <summary>
        ///     Определить параллельность направления вектора другому вектору.
        /// </summary>
        /// <param name="other">Другой вектор.</param>
        /// <param name="epsilon">Наименьший порог чувствительности, значение которого еще может отличаться от нуля.</param>
        /// <returns>
        ///     <c>true</c> — векторы параллельны; <c>false</c> — векторы не параллельны.
        /// </returns>
        [Pure]
        public bool IsParallel(in Vector3 other, double epsilon = 1e-05)
        {
            // Same as IsCodirectional without the dot product test, so opposite directions also
            // count as parallel.
            return !IsZero(epsilon)
                   && !other.IsZero(epsilon)
                   && CrossProduct(other).IsZero(epsilon);
        }

        /// <inheritdoc cref="ValueType.Equals(object)" />
        public override bool Equals(object obj)
        {
            return obj is Vector3 other && Equals(other);
        }

        /// <inheritdoc cref="ValueType.Equals(object)" />
        public bool Equals(Vector3 other)
        {
            // Exact comparison with no epsilon; use IsZero or the angle methods for tolerant
            // checks. double.Equals treats NaN as equal to NaN.
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        /// <summary>
        /// Equal when the difference of the two vectors is zero within epsilon (its length, as in IsZero).
        /// </summary>
        [Pure]
        public bool Equals(in Vector3 other, double epsilon)
        {
            return (this - other).IsZero(epsilon);
        }

        /// <inheritdoc cref="ValueType.GetHashCode()" />
        public override int GetHashCode()
        {
            unchecked
            {
                // Combining with 397 in unchecked arithmetic lets overflow wrap instead of
                // throwing. The result matches Equals because both use double.Equals and
                // GetHashCode.
                var hashCode = X.GetHashCode();
                hashCode = (hashCode * 397) ^ Y.GetHashCode();
                hashCode = (hashCode * 397) ^ Z.GetHashCode();
                return hashCode;
            }
        }

        /// <inheritdoc cref="ValueType.ToString()" />
        public override string ToString()
        {
            return $@"{nameof(X)}: {X}; {nameof(Y)}: {Y}; {nameof(Z)}: {Z}";
        }
    }
}
