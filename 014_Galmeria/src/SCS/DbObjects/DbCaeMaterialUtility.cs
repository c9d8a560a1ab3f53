/*
 * A database record type for materials, registered through its DataType attribute and stored field
 * by field through the DataFieldPrimitive attributes. The material group, unit, package count and
 * mass are plain fields with defaults. The group also drives the record's Category path and its
 * UtilityUnitType, so changing it moves the record in the category tree. One static empty-object
 * reference is shared by every instance of the type.
 */
using System;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.CAE;
using Galmeria.Studio;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Studio.Forms;

namespace Galmeria.SCS.DbObjects
{
    [DataType(
        Category = @"Материалы и комплектации",
        Name = "CaeMaterialUtility",
        Text = "Материалы")]
    public class DbCaeMaterialUtility : DbAcadDbData, IDbImageProvider, IDbUtilityUnitTypeProvider
    {
        #region Локальные атрибуты

        /// <summary>
        /// Static, so a SetEmptyObject call on any instance replaces the reference that EmptyObjRef
        /// returns for all of them.
        /// </summary>
        private static IDbObject _dbEmptyRef = null;

        /// <summary>
        /// This default is the group text used both as the category prefix and as UtilityUnitType
        /// until a group is set.
        /// </summary>
        private string _materialGroup = "Не задано";
        private CaeMeashureUnitEnum _meashureUnit;
        private double _countPerBox = 1;
        private string _mass = String.Empty;
        
        #endregion

        public override Type ObjectType()
        {
            return typeof(CaeMaterialUtility);
        }

        public override string ToString()
        {
            return DbName;
        }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        #region
        [DataFieldPrimitive(
            Category = "2. Технические данные",
            Text = "Группа материалов")]
        [Property(
            Text = "Группа материалов",
            Category = "2. Технические данные")]
        [PropertyOrder(199)]
        public string MaterialGroup
        {
            get { return _materialGroup; }
            // This setter goes through SetCategoryChangedValue instead of a plain assignment, and
            // MaterialGroup is the first segment of Category.
            set { SetCategoryChangedValue(ref _materialGroup, value); }
        }

        [DataFieldPrimitive(
            Category = "1. Общие параметры",
            Text = "Единица измерения",
            DefaultValue = CaeMeashureUnitEnum.UNIT_PCS)]
        [Property(
            Text = "Единица измерения",
            Category = "1. Общие параметры")]
        [PropertyOrder(108)]
        public CaeMeashureUnitEnum MeashureUnit
        {
            get { return _meashureUnit; }
            set { _meashureUnit = value; }
        }

        /// <summary>
        /// Integer mirror of MeashureUnit. The cast is unchecked, so an int with no matching enum
        /// member is still stored as it is.
        /// </summary>
        public int MeashureUnitDbEnum
        {
            get { return (int)MeashureUnit; }
            set { MeashureUnit = (CaeMeashureUnitEnum)value; }
        }
        [DataFieldPrimitive(
            Category = "1. Общие параметры",
            Text = "Кол-во в упаковке",
            DefaultValue = 1)]
        [Property(
            Text = "Кол-во в упаковке",
            Category = "1. Общие параметры")]
        [PropertyOrder(109)]
        public double CountPerBox
        {
            get { return _countPerBox; }
            set { _countPerBox = value; }
        }

        [DataFieldPrimitive(
            Category = "3. Механические данные",
            Text = "Масса, кг")]
        [Property(
            Text = "Масса, кг",
            Category = "3. Механические данные")]
        [PropertyOrder(202)]
        public override string Mass
        {
            get { return _mass; }
            set { _mass = value; }
        }
        #endregion

        /// <summary>
        /// Builds "group\base". For example, group "Кабели" with base category "Медь" gives
        /// "Кабели\Медь". An empty or null base category adds no backslash, which leaves just the
        /// group.
        /// </summary>
        public override string Category
        {
            get
            {
                string category = MaterialGroup;
                if (!string.IsNullOrEmpty(base.Category))
                {
                    category += @"\";
                }
                category += base.Category;
                return category;
            }
        }

        #region IDbImageProvider Members

        public System.Enum Image
        {
            get { return Galmeria.ObjectLib.WireCommon.Images.Material; }
        }


        #endregion

        /// <summary>
        /// Тип записи в базе данных.
        /// </summary>
        public string UtilityUnitType
        {
            // The record's type is the same string as its material group, so records sharing a
            // group share a unit type.
            get { return MaterialGroup; }
        }
    }
}
