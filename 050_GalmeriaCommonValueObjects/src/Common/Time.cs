using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using JetBrains.Annotations;
using Galmeria.Extensions;

// ReSharper disable InconsistentNaming

namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    ///     Время процесса.
    /// </summary>
    /// <remarks>
    ///     В тех редких случаях, когда не нужна обязательная проверка на ноль, используйте конструктор по умолчанию.
    /// </remarks>
    [PublicAPI]
    public readonly partial struct Time : IEquatable<Time>
    {
        /// <summary>
        ///     Время в секундах.
        /// </summary>
        public readonly Second Second;

        /// <summary>
        ///     Конструктор объекта.
        /// </summary>
        /// <param name="second">Время в секундах.</param>
        internal Time(Second second)
        {
            // Same rule as Temperature: the tolerance is zero, so any value strictly below zero
            // throws.
            if (second.LessThan(Second.Zero, Second.Zero))
            {
                // Every public path that builds a Time ends here, including addition and scaling
                // by a NonNegativeScalar.
                throw new ArgumentOutOfRangeException(nameof(second), second, null);
            }
            
            // A default(Time) skips this check, which the type comment allows.
            Second = second;
        }
        
        /// <summary>
        ///     Нулевое время.
        /// </summary>
        public static readonly Time Zero = new(Second.Zero);

        /// <summary>
        ///     Диапазон времен в значений точности.
        /// </summary>
        public static readonly Time Epsilon = new(Second.Epsilon);

        /// <summary>
        ///     Время в максимального доступного значения.
        /// </summary>
        public static readonly Time MaxValue = new(Second.MaxValue);

        /// <summary>
        ///     Время в минимального доступного значения.
        /// </summary>
        public static readonly Time MinValue = Zero;

        /// <summary>
        ///     Время в 0 секунд.
        /// </summary>
        public static readonly Time Default = Zero;
        
        /// <summary>
        ///     Попытаться создать <see cref="Time" />.
        /// </summary>
        /// <param name="second">Время в секундах.</param>
        /// <param name="time">Если создание не удалось, то <see cref="MinValue" />.</param>
        /// <returns>
        ///     <c>true</c> — <see cref="Time" /> создан успешно; <c>false</c> — создание не удалось.
        /// </returns>
        [MustUseReturnValue]
        public static bool TryCreate(Second second, out Time time)
        {
            // This must match the constructor's condition so that TryCreate and CreateOrThrow
            // accept the same inputs.
            if (second.LessThan(Second.Zero, Second.Zero))
            {
                // On failure the out value is MinValue, which is Zero, not the rejected input.
                time = MinValue;
                return false;
            }
            
            // The constructor check passes here because the negative case has already returned.
            time = new Time(second);
            return true;
        }

        /// <summary>
        ///     Создать <see cref="Time" />.
        /// </summary>
        /// <param name="second">Время в секундах.</param>
        /// <returns><see cref="Time" />.</returns>
        [MustUseReturnValue]
        public static Time CreateOrThrow(Second second)
        {
            // Throws ArgumentOutOfRangeException through the constructor when the value is
            // negative.
            return new Time(second);
        }

        /// <summary>
        ///     Сложить два значения времени.
        /// </summary>
        /// <param name="left">Левый аргумент.</param>
        /// <param name="right">Правый аргумент.</param>
        /// <returns>Результат сложения.</returns>
        public static Time operator +(Time left, Time right)
        {
            // The sum is validated again, so a negative result throws.
            return new Time(left.Second + right.Second);
        }
        
        /// <summary>
        ///     Вычесть два значения времен.
        /// </summary>
        /// <param name="left">Левый аргумент.</param>
        /// <param name="right">Правый аргумент.</param>
        /// <returns>Результат вычитания в секундах.</returns>
        public static Second operator -(Time left, Time right)
        {
            // Returns Second because a shorter time minus a longer one is negative, for example 5
            // s minus 8 s gives -3 s.
            return left.Second - right.Second;
        }

        /// <summary>
        ///     Унарное отрицание значения.
        /// </summary>
        /// <param name="time">Аргумент.</param>
        /// <returns>Отрицание значения.</returns>
        public static Second operator -(Time time)
        {
            // Negation cannot produce a Time, so the raw Second is returned.
            return -time.Second;
        }
        
        /// <summary>
        ///     Сложить значение <see cref="Time" /> и <see cref="Second" />.
        /// </summary>
        /// <param name="time">Левый аргумент.</param>
        /// <param name="second">Правый аргумент.</param>
        /// <returns>Результат сложения в секундах.</returns>
        public static Second operator +(Time time, Second second)
        {
            // The Second operand may be negative, so the result is unchecked Second.
            return time.Second + second;
        }

        /// <summary>
        ///     Сложить <see cref="Second" /> и <see cref="Time" />.
        /// </summary>
        /// <param name="second">Левый аргумент.</param>
        /// <param name="time">Правый аргумент.</param>
        /// <returns>Результат сложения в секундах.</returns>
        public static Second operator +(Second second, Time time)
        {
            // Unchecked Second, matching the other order.
            return second + time.Second;
        }

        /// <summary>
        ///     Вычесть значения времени и секунды.
        /// </summary>
        /// <param name="time">Левый аргумент.</param>
        /// <param name="second">Правый аргумент.</param>
        /// <returns>Результат вычитания в секундах.</returns>
        public static Second operator -(Time time, Second second)
        {
            // The result may be negative, so it stays Second.
            return time.Second - second;
        }
        
        /// <summary>
        ///     Вычесть значения секунды и времени.
        /// </summary>
        /// <param name="second">Левый аргумент.</param>
        /// <param name="time">Правый аргумент.</param>
        /// <returns>Результат вычитания.</returns>
        public static Second operator -(Second second, Time time)
        {
            // The result may be negative, so it stays Second.
            return second - time.Second;
        }
        
        /// <summary>
        ///     Умножить время на вещественное значение.
        /// </summary>
        /// <param name="time">Время.</param>
        /// <param name="scale">Вещественное значение.</param>
        /// <returns>Результат умножения в секундах.</returns>
        public static Second operator *(Time time, double scale)
        {
            // A double scale may be negative, so the result is Second rather than Time.
            return time.Second * scale;
        }

        /// <summary>
        ///     Умножить вещественное значение на время.
        /// </summary>
        /// <param name="scale">Вещественное значение.</param>
        /// <param name="time">Время.</param>
        /// <returns>Результат умножения в секундах.</returns>
        public static Second operator *(double scale, Time time)
        {
            // Same as the other order.
            return scale * time.Second;
        }
        
        /// <summary>
        ///     Умножение времени на <see cref="NonNegativeScalar" />.
        /// </summary>
        /// <param name="time">Время.</param>
        /// <param name="ratio">Неотрицательное вещественное значение.</param>
        /// <returns>Результат.</returns>
        public static Time operator *(Time time, NonNegativeScalar ratio)
        {
            // A non-negative ratio keeps the result non-negative, so it is rebuilt as a Time and
            // the constructor check still runs.
            return new Time(time.Second * (double) ratio);
        }

        /// <summary>
        ///     Умножение <see cref="NonNegativeScalar" /> на время.
        /// </summary>
        /// <param name="ratio">Неотрицательное вещественное значение.</param>
        /// <param name="time">Время.</param>
        /// <returns>Результат.</returns>
        public static Time operator *(NonNegativeScalar ratio, Time time)
        {
            // Same rule as the other order of operands.
            return new Time((double) ratio * time.Second);
        }

        /// <summary>
        ///     Деление на вещественное значение.
        /// </summary>
        /// <param name="time">Время.</param>
        /// <param name="scale">Вещественное значение.</param>
        /// <returns>Результат деления в секундах.</returns>
        /// <exception cref="DivideByZeroException">Деление на вещественное значение в пределах точности вычислений.</exception>
        public static Second operator /(Time time, double scale)
        {
            // IsZero uses its default tolerance, so near-zero scales are rejected too.
            if (scale.IsZero())
            {
                // The exception message is the parameter name, not a description.
                throw new DivideByZeroException(nameof(scale));
            }

            // The scale may be negative, so the quotient is Second.
            return time.Second / scale;
        }

        /// <summary>
        ///     Получить значение отношения времен.
        /// </summary>
        /// <param name="left">Левый аргумент.</param>
        /// <param name="right">Правый аргумент отношения.</param>
        /// <returns>Результат деления.</returns>
        /// <exception cref="DivideByZeroException">Деление на ноль в пределах точности сравнения времен.</exception>
        public static NonNegativeScalar operator /(Time left, Time right)
        {
            // The divisor counts as zero within Epsilon, so any divisor within Epsilon of zero
            // seconds throws.
            if (right.Equals(Zero, Epsilon))
            {
                throw new DivideByZeroException(nameof(right));
            }

            // Both operands are non-negative, so the ratio is non-negative; for example 6 s / 2 s
            // gives 3.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Second / right.Second);
        }

        /// <summary>
        ///     Сложить значение времени с <see cref="System.DateTime" />.
        /// </summary>
        /// <param name="time">Левый аргумент.</param>
        /// <param name="dateTime">Правый аргумент.</param>
        /// <returns>Результат сложения.</returns>
        public static DateTime operator +(Time time, DateTime dateTime)
        {
            // The arithmetic is delegated to Second's operators with DateTime, so any range or
            // overflow behaviour comes from there.
            return dateTime + time.Second;
        }

        /// <summary>
        ///     Сложить <see cref="System.DateTime" /> с <see cref="Time"/>.
        /// </summary>
        /// <param name="dateTime">Левый аргумент.</param>
        /// <param name="time">Правый аргумент.</param>
        /// <returns>Результат сложения.</returns>
        public static DateTime operator +(DateTime dateTime, Time time)
        {
            // The operands are swapped so this reuses the Second-plus-DateTime operator instead of
            // duplicating it.
            return time.Second + dateTime;
        }
        
        /// <summary>
        ///     Вычесть <see cref="System.DateTime" /> и <see cref="Time"/>.
        /// </summary>
        /// <param name="dateTime">Левый аргумент.</param>
        /// <param name="time">Правый аргумент.</param>
        /// <returns>Результат вычитания.</returns>
        public static DateTime operator -(DateTime dateTime, Time time)
        {
            // Subtracts the duration from the instant; only this order is defined, and Time minus
            // DateTime does not exist.
            return dateTime - time.Second;
        }

        /// <inheritdoc cref="System.ValueType" />
        public override bool Equals(object obj)
        {
            // Only a boxed Time can be equal; a boxed Second returns false.
            if (obj is Time time)
            {
                return Equals(time);
            }

            return false;
        }
    }
}
