using System.Collections.Generic;

namespace Galmeria.RbimExchange.Export.Data
{
    /// <summary>
    /// Представляет информацию о здании.
    /// </summary>
    public sealed class Building
    {
        /// <summary>
        /// Указывает номер здания.
        /// </summary>
        public string Number { get; }

        /// <summary>
        /// Указывает имя здания.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Указывает уровни, принадлежащие зданию.
        /// </summary>
        public IReadOnlyList<Level> Levels { get; }

        /// <summary>
        /// Создает объект <see cref="Building" />.
        /// </summary>
        /// <param name="number">Номер здания.</param>
        /// <param name="name">Имя здания.</param>
        /// <param name="levels">Уровни, принадлежащие зданию.</param>
        /// <exception cref="Galmeria.RbimExchange.Common.Exceptions.ArgumentNullException">
        /// - Если параметр number имеет значение null (тип string);
        /// - Если параметр name имеет значение null (тип string);
        /// </exception>
        /// <exception cref="Galmeria.RbimSerializer.Helpers.Exceptions.ArgumentException">
        /// - Если параметр levels имеет значение null или пустую коллекцию (тип  <see cref="List{Level}"/>).
        /// </exception>
        public Building(string number, string name,IReadOnlyList<Level> levels)
        {
            // Number and name may be empty strings; only null is rejected.
            Guard.ThrowIf.Argument.IsNull(number, nameof(number));
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            // A building must have at least one level; an empty list throws here, so later code
            // can rely on Levels having items.
            Guard.ThrowIf.Argument.IsNullOrEmpty(levels, nameof(levels));

            Number = number;
            Name = name;
            // The list is stored as given, not copied; changes made by the caller through a
            // mutable reference show through.
            Levels = levels;
        }
    }
}
