using System;
using Galmeria.Extensions;
using Guard;
using Galmeria.ValueObjects.Common;
using Galmeria.ValueObjects.Units;
using JetBrains.Annotations;

namespace Galmeria.ValueObjects.Electricity
{
    [PublicAPI]
    public sealed class CalculatedLoadFactor : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        /// значение расчетного коэффициэнта нагрузки
        /// </summary>
        private readonly double _valueInParts;

        private CalculatedLoadFactor(double valueInParts)
        {
            // Accepted range is 0.65–8 in parts; whether the ends are inclusive depends on
            // InInterval.
            if (!valueInParts.InInterval(0.65, 8))
                throw new ArgumentException($"factor value must be from 0.65 to 8");

            _valueInParts = valueInParts;
        }

        /// <summary>
        /// Метод создает объект калькулируемого нагрузочного фактора из числа с плавающей точкой
        /// </summary>
        /// <param name="valueInParts">Значение</param>
        /// <returns>Объект - обертка над нагрузочным фактором</returns>
        public static CalculatedLoadFactor FromParts(double valueInParts) =>
            new CalculatedLoadFactor(valueInParts);
        
        /// <summary>
        /// Example: 120 percent becomes 1.2 parts; anything below 65 percent throws.
        /// </summary>
        public static CalculatedLoadFactor FromPercents(double valueInPercents) =>
            new CalculatedLoadFactor(valueInPercents/100);

        /// <summary>
        /// Метод создает объект калькулируемого нагрузочного фактора из строки
        /// </summary>
        public static CalculatedLoadFactor Parse(string stringValue)
        {
            Guard.ThrowIf.Argument.IsNull(stringValue);

            // Parsing is done by DoubleParser, and then the same 0.65–8 range check applies.
            return FromParts(DoubleParser.Parse(stringValue));
        }

        /// <inheritdoc />
        protected internal override double ValueInSI => _valueInParts;

        /// <summary>
        /// оператор вычитания для koeff
        /// </summary>
        /// <param name="first">умаляемое</param>
        /// <param name="second">вычитаемое</param>
        public static CalculatedLoadFactor operator -(CalculatedLoadFactor first, CalculatedLoadFactor second)
        {
            // The result must stay in range, so for example 1.0 − 0.5 = 0.5 throws.
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);
            return FromParts(first.ValueInSI - second.ValueInSI);
        }

        /// <summary>
        /// The product is checked again, so scaling outside 0.65–8 throws.
        /// </summary>
        public static CalculatedLoadFactor operator *(CalculatedLoadFactor first, double second)
        {
            Guard.ThrowIf.Argument.IsNull(first);
            return FromParts(first.ValueInSI * second);
        }
        
        /// <summary>
        /// Result in watts; for example 1.2 × 1000 W gives 1200 W.
        /// </summary>
        public static Power operator *(CalculatedLoadFactor first, Power second)
        {
            Guard.ThrowIf.Argument.IsNull(second);
            Guard.ThrowIf.Argument.IsNull(first);
            return Power.FromWatts(first.ValueInSI * second.ValueInSI);
        }

        /// <summary>
        /// Отдает калькулируемый нагрузочный фактор в "относительных единицах"
        /// </summary>
        /// <returns>Калькулируемый нагрузочный фактор в "относительных единицах"</returns>
        public Part GetValueInParts() =>
            new Part(_valueInParts);

        /// <summary>
        /// Отдает калькулируемый нагрузочный фактор в "процентах"
        /// </summary>
        /// <returns>Калькулируемый нагрузочный фактор в "процентах"</returns>
        public Percent GetValueInPercents() =>
            new Percent(_valueInParts * 100);
    }
}
