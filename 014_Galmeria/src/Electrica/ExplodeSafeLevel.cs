/*
 * Describes an equipment explosion-protection marking as a database record: a free-text full
 * marking plus four enum parts, which are protection level, mixture category, mixture group and
 * protection type. Each enum property has an Int32 twin. The twin's getter casts the enum to its
 * integer, and its setter casts an integer back through the enum property, so both views share one
 * backing field. The attributes order the properties in the editor from 101 to 105 and mark the
 * marking text as the main data field. DbId carries the record's database identifier.
 */
using System;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.Data;
using Galmeria.Studio;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Дополнительная информация оборудования — маркировки по взрывозащите (Тип: SpecExtraEquip)
    /// </summary>
    [DataType(Name = "ExplodeSafeLevel",
     Text = "Маркировки по взрывозащите", Category = @"Параметры исполнения")]
    public class ExplodeSafeLevel : INotSpecExtraEquipment, IDbIdProvider
    {
        /// <summary>
        /// Starts as "-" so a new record shows a placeholder marking instead of null until
        /// SafeLevelName is set.
        /// </summary>
        private string _safeLevelName = "-";
        private EnvExplosionLevelEnum _explLevel;
        private EnvExplosionMixtureCategoryEnum _envExplosionMixtureCategory;
        private EnvExplosionMixtureGroupEnum _explGroup;
        private EnvExplosionTypeEnum _explType;

        /// <summary>
        /// Полное название маркировки по взрывозащите в указанном формате ( 2 ПАВ Н ... )
        /// </summary>
        [PropertyOrder(101)]
        [Reflection.Property(Text = "Маркировка по взрывозащите", Category = "Параметры БД", ReadOnly = true)]
        [DataFieldPrimitive(Text = "Маркировка по взрывозащите", Main = true)]
        public string SafeLevelName
        {
            get { return _safeLevelName; }
            set { _safeLevelName = value; }
        }

        /// <summary>
        /// Уровень взрывозащиты (2ExdIIBT3 - '2')
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = "Уровень взрывозащиты")]
        [Reflection.Property(Text = "Уровень взрывозащиты", Category = "2. Характеристики среды")]
        public EnvExplosionLevelEnum ExplLevel
        {
            get { return _explLevel; }
            set { _explLevel = value; }
        }
        /// <summary>
        /// Integer view of ExplLevel; an enum cast does not validate, so an Int32 that matches no
        /// named member is still stored as that raw number.
        /// </summary>
        public Int32 ExplLevelDbEnum
        {
            get { return (Int32)ExplLevel; }
            set { ExplLevel = (EnvExplosionLevelEnum)value; }
        }

        /// <summary>
        /// Категория взрывоопасной смеси (2ExdIIBT3 - 'II')
        /// </summary>
        [DataFieldPrimitive(Text = "Категория взрывоопасной смеси")]
        [Reflection.Property(Text = "Категория взрывоопасной смеси", Category = "2. Характеристики среды")]
        [PropertyOrder(104)]
        public EnvExplosionMixtureCategoryEnum ExplMixCategory
        {
            get { return _envExplosionMixtureCategory; }
            set { _envExplosionMixtureCategory = value; }
        }
        /// <summary>
        /// Same integer round trip as ExplLevelDbEnum, reading and writing through ExplMixCategory.
        /// </summary>
        public Int32 ExplMixCategoryDbEnum
        {
            get { return (Int32)ExplMixCategory; }
            set { ExplMixCategory = (EnvExplosionMixtureCategoryEnum)value; }
        }

        /// <summary>
        /// Группа взрывоопасной смеси
        /// </summary>
        [Reflection.Property(Text = "Группа взрывоопасной смеси", Category = "Параметры БД", ReadOnly = true)]
        [DataFieldPrimitive(Text = "Группа взрывоопасной смеси")]
        [PropertyOrder(105)]
        public EnvExplosionMixtureGroupEnum ExplGroup
        {
            get { return _explGroup; }
            set { _explGroup = value; }
        }
        /// <summary>
        /// Writing here goes through ExplGroup, so the enum and integer views change together.
        /// </summary>
        public Int32 ExplGroupDbEnum
        {
            get { return (Int32)ExplGroup; }
            set { ExplGroup = (EnvExplosionMixtureGroupEnum)value; }
        }

        /// <summary>
        ///  Тип взрывозащиты (2ExdIIBT3 - 'd')
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = "Тип взрывозащиты")]
        [Reflection.Property(Text = "Тип взрывозащиты", Category = "Параметры БД", ReadOnly = true)]
        public EnvExplosionTypeEnum ExplType
        {
            get { return _explType; }
            set { _explType = value; }
        }
        public Int32 ExplTypeDbEnum
        {
            get { return (Int32)ExplType; }
            set { ExplType = (EnvExplosionTypeEnum)value; }
        }

        #region IDBObject members

        /// <summary>
        /// Auto-property with no default logic; it reads 0 until assigned.
        /// </summary>
        public int DbId { get; set; }

        #endregion
    }
}
