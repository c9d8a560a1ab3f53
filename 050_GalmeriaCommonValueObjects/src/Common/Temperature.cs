using System;
using Galmeria.Common.InternationalSystemOfUnits;
using Galmeria.Common.InternationalSystemOfUnits.Access;
using JetBrains.Annotations;
using Galmeria.Extensions;
// ReSharper disable InconsistentNaming

namespace Galmeria.Common.ValueObjects.Common
{
    /// <summary>
    ///     Температура.
    /// </summary>
    /// <remarks>
    ///     В тех редких случаях, когда не нужна обязательная проверка на ноль, используйте конструктор по умолчанию.
    /// </remarks>
    [PublicAPI]
    public readonly partial struct Temperature : IEquatable<Temperature>
    {
        /// <summary>
        ///     Температура в Кельвинах.
        /// </summary>
        public readonly Kelvin Kelvin;

        /// <summary>
        ///     Конструктор объекта.
        /// </summary>
        /// <param name="kelvin">Температура в Кельвинах.</param>
        internal Temperature(Kelvin kelvin)
        {
            // Negative values are rejected, but the second argument is the comparison tolerance
            // and it is zero, so any value strictly below zero fails here, however small.
            if (kelvin.LessThan(Kelvin.Zero, Kelvin.Zero))
            {
                // Every public path that builds a Temperature passes through this check, so
                // results of addition and scaling by a NonNegativeScalar are also validated here.
                throw new ArgumentOutOfRangeException(nameof(kelvin), kelvin, null);
            }

            // A default(Temperature) skips this constructor and holds the default Kelvin, which
            // the type comment allows where the zero check is not wanted.
            Kelvin = kelvin;
        }

        /// <summary>
        ///     <see cref="Temperature" /> нулевой температуры.
        /// </summary>
        public static readonly Temperature Zero = new(Kelvin.Zero);

        /// <summary>
        ///     Температура максимального доступного значения.
        /// </summary>
        public static readonly Temperature MaxValue = new(Kelvin.MaxValue);

        /// <summary>
        ///     Температура минимального доступного значения.
        /// </summary>
        public static readonly Temperature MinValue = Zero;

        /// <summary>
        ///     Температура в 0К.
        /// </summary>
        public static readonly Temperature Default = Zero;

        /// <summary>
        ///     Температура в значений точности.
        /// </summary>
        public static readonly Temperature Epsilon = new(Kelvin.Epsilon);

        /// <summary>
        ///     Попытаться создать <see cref="Temperature" />.
        /// </summary>
        /// <param name="kelvin">Температура в Кельвинах.</param>
        /// <param name="temperature">Если создание не удалось, то <see cref="MinValue" />.</param>
        /// <returns>
        ///     <c>true</c> — <see cref="Temperature" /> создан успешно; <c>false</c> — создание не удалось.
        /// </returns>
        [MustUseReturnValue]
        public static bool TryCreate(Kelvin kelvin, out Temperature temperature)
        {
            // This repeats the constructor's check so that failure returns false instead of
            // throwing; keep the two conditions identical or TryCreate and CreateOrThrow will
            // disagree.
            if (kelvin.LessThan(Kelvin.Zero, Kelvin.Zero))
            {
                // On failure the out value is MinValue, which is Zero, so callers that ignore the
                // result get 0 K rather than the rejected input.
                temperature = MinValue;
                return false;
            }

            temperature = new Temperature(kelvin);
            return true;
        }

        /// <summary>
        ///     Создать <see cref="Temperature" /> или бросить исключение.
        /// </summary>
        /// <param name="kelvin">Температура в Кельвинах.</param>
        /// <returns><see cref="Temperature" />.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="kelvin" /> меньше <see cref="Zero" />.</exception>
        [MustUseReturnValue]
        public static Temperature CreateOrThrow(Kelvin kelvin)
        {
            // Throws ArgumentOutOfRangeException for negative input through the constructor.
            return new Temperature(kelvin);
        }

        /// <summary>
        ///     Сложить два значения температур.
        /// </summary>
        /// <param name="left">Левый аргумент.</param>
        /// <param name="right">Правый аргумент.</param>
        /// <returns>Результат сложения.</returns>
        public static Temperature operator +(Temperature left, Temperature right)
        {
            // The sum goes back through the constructor, so a sum that comes out negative throws
            // instead of producing a Temperature.
            return new Temperature(left.Kelvin + right.Kelvin);
        }

        /// <summary>
        ///     Вычесть два значения температур.
        /// </summary>
        /// <param name="left">Левый аргумент.</param>
        /// <param name="right">Правый аргумент.</param>
        /// <returns>Результат вычитания в Кельвинах.</returns>
        public static Kelvin operator -(Temperature left, Temperature right)
        {
            // The difference is returned as raw Kelvin, not Temperature, because it may be
            // negative, for example 10 K minus 30 K gives -20 K.
            return left.Kelvin - right.Kelvin;
        }

        /// <summary>
        ///     Унарное отрицание значения.
        /// </summary>
        /// <param name="temperature">Аргумент.</param>
        /// <returns>Отрицание значения.</returns>
        public static Kelvin operator -(Temperature temperature)
        {
            // Returns Kelvin because the negation of any positive temperature is below zero and
            // could not be a Temperature.
            return -temperature.Kelvin;
        }

        /// <summary>
        ///     Сложить значение температуры и Кельвина.
        /// </summary>
        /// <param name="temperature">Левый аргумент.</param>
        /// <param name="kelvin">Правый аргумент.</param>
        /// <returns>Результат сложения в Кельвинах.</returns>
        public static Kelvin operator +(Temperature temperature, Kelvin kelvin)
        {
            // Mixing with Kelvin returns Kelvin, since the Kelvin operand may be negative and the
            // result is not checked.
            return temperature.Kelvin + kelvin;
        }

        /// <summary>
        ///     Сложить значение Кельвина и температуры.
        /// </summary>
        /// <param name="kelvin">Левый аргумент.</param>
        /// <param name="temperature">Правый аргумент.</param>
        /// <returns>Результат сложения в Кельвинах.</returns>
        public static Kelvin operator +(Kelvin kelvin, Temperature temperature)
        {
            // Same as the other order: the result is unchecked Kelvin.
            return kelvin + temperature.Kelvin;
        }

        /// <summary>
        ///     Вычесть значение температуры и Кельвина.
        /// </summary>
        /// <param name="temperature">Левый аргумент.</param>
        /// <param name="kelvin">Правый аргумент.</param>
        /// <returns>Результат вычитания в Кельвинах.</returns>
        public static Kelvin operator -(Temperature temperature, Kelvin kelvin)
        {
            // The result may be negative, so it stays Kelvin.
            return temperature.Kelvin - kelvin;
        }

        /// <summary>
        ///     Вычесть значения Кельвина и температуры.
        /// </summary>
        /// <param name="kelvin">Левый аргумент.</param>
        /// <param name="temperature">Правый аргумент.</param>
        /// <returns>Результат вычитания.</returns>
        public static Kelvin operator -(Kelvin kelvin, Temperature temperature)
        {
            // The result may be negative, so it stays Kelvin.
            return kelvin - temperature.Kelvin;
        }

        /// <summary>
        ///     Умножить температуру на вещественное значение.
        /// </summary>
        /// <param name="temperature">Температура.</param>
        /// <param name="scale">Вещественное значение.</param>
        /// <returns>Результат умножения в Кельвинах.</returns>
        public static Kelvin operator *(Temperature temperature, double scale)
        {
            // A plain double may be negative, so the product stays Kelvin; only NonNegativeScalar
            // keeps the result a Temperature.
            return temperature.Kelvin * scale;
        }

        /// <summary>
        ///     Умножить вещественное значение на температуру.
        /// </summary>
        /// <param name="scale">Вещественное значение.</param>
        /// <param name="temperature">Температура.</param>
        /// <returns>Результат умножения в Кельвинах.</returns>
        public static Kelvin operator *(double scale, Temperature temperature)
        {
            // Same as the other order: a negative scale gives a negative Kelvin, so no Temperature
            // is built.
            return scale * temperature.Kelvin;
        }

        /// <summary>
        ///     Умножение тепературы на <see cref="NonNegativeScalar" />.
        /// </summary>
        /// <param name="temperature">Температура.</param>
        /// <param name="ratio">Неотрицательное вещественное значение.</param>
        /// <returns>Результат.</returns>
        public static Temperature operator *(Temperature temperature, NonNegativeScalar ratio)
        {
            // A non-negative ratio times a non-negative temperature is non-negative, so the
            // constructor check is expected to pass; it still runs and throws if it does not.
            return new Temperature(temperature.Kelvin * (double)ratio);
        }

        /// <summary>
        ///     Умножение <see cref="NonNegativeScalar" /> на температуру.
        /// </summary>
        /// <param name="ratio">Неотрицательное вещественное значение.</param>
        /// <param name="temperature">Температура.</param>
        /// <returns>Результат.</returns>
        public static Temperature operator *(NonNegativeScalar ratio, Temperature temperature)
        {
            // Same rule as the other order of operands.
            return new Temperature((double)ratio * temperature.Kelvin);
        }

        /// <summary>
        ///     Деление на вещественное значение.
        /// </summary>
        /// <param name="temperature">Температура.</param>
        /// <param name="scale">Вещественное значение.</param>
        /// <returns>Результат деления в Кельвинах.</returns>
        /// <exception cref="DivideByZeroException">Деление на вещественное значение в пределах точности вычислений.</exception>
        public static Kelvin operator /(Temperature temperature, double scale)
        {
            // IsZero is used with its default tolerance, so a scale close to zero is rejected too,
            // not only an exact 0.0.
            if (scale.IsZero())
            {
                throw new DivideByZeroException(nameof(scale));
            }

            // The scale may be negative, so the quotient is Kelvin rather than Temperature.
            return temperature.Kelvin / scale;
        }

        /// <summary>
        ///     Получить значение отношения температур.
        /// </summary>
        /// <param name="left">Левый аргумент.</param>
        /// <param name="right">Правый аргумент отношения.</param>
        /// <returns>Результат деления.</returns>
        /// <exception cref="DivideByZeroException">Деление на ноль в пределах точности сравнения температур.</exception>
        public static NonNegativeScalar operator /(Temperature left, Temperature right)
        {
            // The divisor counts as zero within Epsilon, so any divisor within Epsilon of 0 K
            // throws.
            if (right.Equals(Zero, Epsilon))
            {
                throw new DivideByZeroException(nameof(right));
            }

            // Both operands are non-negative, so the ratio is non-negative; for example 300 K /
            // 150 K gives 2.
            return ValueObjectsAccess.NonNegativeScalar.CreateOrThrow(left.Kelvin / right.Kelvin);
        }

        /// <inheritdoc cref="System.ValueType" />
        public override bool Equals(object obj)
        {
            // Only a boxed Temperature can be equal; any other type, including a boxed Kelvin,
            // returns false.
            if (obj is Temperature temperature)
            {
                return Equals(temperature);
            }

            return false;
        }
    }
}
