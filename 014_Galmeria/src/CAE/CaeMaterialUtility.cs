/*
 * Wraps a material-utility drawing object so it can appear in material specification tables. It
 * exposes the object's database record through Db and builds a unit label for counts. Db casts the
 * base DbRef to DbCaeMaterialUtility, and CountType and ToString both read through it, so both
 * depend on DbRef holding that type.
 */
using System;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.SCS;
using Galmeria.SCS.DbObjects;
using CellValueChangedEventHandler = System.Windows.Forms.DataGridViewCellEventHandler;

namespace Galmeria.CAE
{
    /// <summary>
	/// Материалы
	/// </summary>
    [UgoType(UgoTypes.CaeMaterialUtility, Text = "Материалы", Version = version, IsDo = true)]
    [SpecTable(Text = "Материалы", Category = "Материалы")]
    [SpecTableSb(Text = "Материалы", Category = "Материалы")]
    public class CaeMaterialUtility : AcadDbData, ISpecEquipCountProvider
    {
        /// <summary>
        /// Version number passed into the UgoType attribute above.
        /// </summary>
        public const int version = 2;

        #region Реализация спецификаций
        string ISpecEquipCountProvider.CountType
        {
            get
            {
                // Builds the count unit label from the string value of the record's measure unit
                // enum, followed by a trailing dot.
                return EnumManager.GetStringValue(typeof(CaeMeashureUnitEnum), Db.MeashureUnit) + ".";
            }
        }

        /// <summary>
        /// Привязка к БД
        /// </summary>
        [SpecField(Text = "Привязка к БД")]
        public DbCaeMaterialUtility Db
        {
            get
            {
                return DbRef as DbCaeMaterialUtility;
            }
        }
        #endregion


        protected override IDbObject EmptyDbRef()
        {
            return DbCaeMaterialUtility.EmptyObjRef;
        }

        public override string ToString()
        {
            return string.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
        }

    }
}
