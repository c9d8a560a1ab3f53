using System;

namespace Galmeria.ObjectsClassification
{
    /// <summary>
    /// Атрибут для обозначения дисциплины по умолчанию (для классификации, в котором можно выбрать несколько дисциплин)
    /// </summary>

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DefaultDisciplineAttribute:Attribute
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="discipline">Дисциплина</param>
        public DefaultDisciplineAttribute(Discipline discipline) =>  Discipline = discipline; 

        /// <summary>
        /// Дисциплина
        /// </summary>
        public Discipline Discipline { get; }
    }
}
