/*
 * Describes a catalogue record for a cable canal fitting: an angle, T-piece, end cap, butt joint
 * or a user-named type. Its DataType attribute excludes it from the Electrica application.
 * FittingType drives the rest. IsAngle groups the angle-like types, and the angle dimension
 * filters test it by name. The T-piece dimensions are tied to a single FittingType value. Category
 * builds a subfolder name from the type, using DbOtherName for the user-defined kind.
 */
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using System;

namespace Galmeria.SCS.DbObjects
{
    [DataType(Name = "ScsCableFitting", Text = "Соединительные элементы", Category = @"Кабеленесущие системы\Короба", ExceptApplication = new[] { ApplicationTypeEnum.Electrica })]
    public class DbScsCableFitting : DbAcadDbData
    {
        // Shared by all instances: the last object passed to SetEmptyObject, exposed through
        // EmptyObjRef.
        private static IDbObject _dbEmptyRef;
        public override Type ObjectType() { return typeof(ScsCableFitting); }
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }
        public static IDbObject EmptyObjRef { get { return _dbEmptyRef; } }

        // Defaults to INSIDE_ANGLE, matching the attribute's DefaultValue.
        private ScsCableFittingTypeEnum _fittingType = ScsCableFittingTypeEnum.INSIDE_ANGLE;
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = "Тип элемента:", Category = @"2. Технические данные", DefaultValue = ScsCableFittingTypeEnum.INSIDE_ANGLE)]
        public ScsCableFittingTypeEnum FittingType
        {
            get { return _fittingType; }
            // Routed through SetCategoryChangedValue because both Category and IsAngle are
            // computed from the type.
            set { SetCategoryChangedValue(ref _fittingType, value);; }
        }
        // Integer view of FittingType; any integer is cast without a range check. An undefined
        // value yields false from IsAngle, and Category returns only the base path plus a trailing
        // backslash.
        public int FittingTypeDbEnum
        {
            get { return (int)FittingType; }
            set { FittingType = (ScsCableFittingTypeEnum)value; }
        }

        // Free-text name for the user-defined fitting type; it becomes the last Category segment
        // when non-empty.
        private string _dbOtherName = "";
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = "Тип элемента:", Category = @"2. Технические данные")]
        [DynamicPropertyFilter("FittingType", "5")]
        public string DbOtherName
        {
            get { return _dbOtherName; }
            // Also changes Category while FittingType is OTHER, hence the same setter path as
            // FittingType.
            set { SetCategoryChangedValue(ref _dbOtherName, value); }
        }

        private string _mass = string.Empty;
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
        public override string Mass
        {
            get { return _mass; }
            set { _mass = value; }
        }

        #region Габариты углов
        // Angle dimensions; their DynamicPropertyFilter ties them to the IsAngle value.
        private double _width;
        [DynamicPropertyFilter("IsAngle", "True")]
        [DataFieldPrimitive(Name = "Height", Text = "Высота, мм", Category = "3. Габариты")]
        [PropertyOrder(203)]
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        private double _depth;
        [DataFieldPrimitive(Text = "Глубина, мм", Category = "3. Габариты")]
        [PropertyOrder(204)]
        [DynamicPropertyFilter("IsAngle", "True")]
        public double Depth
        {
            get { return _depth; }
            set { _depth = value; }
        }
        #endregion

        #region Габариты тройников
        // Main-branch and outgoing-branch dimensions of a T-piece, tied by their filters to one
        // FittingType value.
        private double _widthMainBranch;
        [PropertyOrder(300)]
        [DynamicPropertyFilter("FittingType", "4")]
        [DataFieldPrimitive(Name = "HeightMainBranch", Text = "Высота, мм", Category = "3. Габариты основной ветки")]
        public double WidthMainBranch
        {
            get { return _widthMainBranch; }
            set { _widthMainBranch = value; }
        }

        private double _depthMainBranch;
        [DataFieldPrimitive(Name = "WidthMainBranch", Text = "Глубина, мм", Category = "3. Габариты основной ветки")]
        [DynamicPropertyFilter("FittingType", "4")]
        [PropertyOrder(301)]
        public double DepthMainBranch
        {
            get { return _depthMainBranch; }
            set { _depthMainBranch = value; }
        }

        private double _widthOutBranch;
        [DataFieldPrimitive(Name = "HeightOutBranch", Text = "Высота, мм", Category = "4. Габариты отходящей ветки")]
        [DynamicPropertyFilter("FittingType", "4")]
        [PropertyOrder(400)]
        public double WidthOutBranch
        {
            get { return _widthOutBranch; }
            set { _widthOutBranch = value; }
        }

        private double _depthOutBranch;
        [DataFieldPrimitive(Name = "WidthOutBranch", Text = "Глубина, мм", Category = "4. Габариты отходящей ветки")]
        [DynamicPropertyFilter("FittingType", "4")]
        [PropertyOrder(400)]
        public double DepthOutBranch
        {
            get { return _depthOutBranch; }
            set { _depthOutBranch = value; }
        }
        #endregion

        // Computed flag exposed as a hidden, read-only data field, which the angle dimension
        // filters refer to. The empty setter discards any assigned value.
        [DataFieldPrimitive(Text = "IsAngle", ReadOnly = true, Visible = false)]
        public bool IsAngle
        {
            get
            {
                // Angles, end caps and butt joints count as angle-like and share the Width/Depth
                // pair; T-pieces, user types and unknown values do not.
                switch (FittingType)
                {
                    case ScsCableFittingTypeEnum.INSIDE_ANGLE:
                    case ScsCableFittingTypeEnum.OUTSIDE_ANGLE:
                    case ScsCableFittingTypeEnum.PLAIN_ANGLE:
                    case ScsCableFittingTypeEnum.CORK:
                    case ScsCableFittingTypeEnum.JOINT:
                        return true;
                    case ScsCableFittingTypeEnum.TRIPLE:
                    case ScsCableFittingTypeEnum.OTHER:
                    default:
                        return false;
                }
            }
            set { }
        }
        // Shows the record by its DbName wherever the object is turned into text.
        public override string ToString()
        {
            return DbName;
        }

        public override string Category
        {
            get
            {
                // Category always gets a trailing backslash first, then a type-specific name, e.g.
                // PLAIN_ANGLE gives base + \Угол плоский.
                string category = base.Category + @"\";
                switch (FittingType)
                {
                    case ScsCableFittingTypeEnum.INSIDE_ANGLE:
                        category += "Угол внутренний";
                        break;
                    case ScsCableFittingTypeEnum.OUTSIDE_ANGLE:
                        category += "Угол внешний";
                        break;
                    case ScsCableFittingTypeEnum.PLAIN_ANGLE:
                        category += "Угол плоский";
                        break;
                    case ScsCableFittingTypeEnum.TRIPLE:
                        category += "Т-переход";
                        break;
                    case ScsCableFittingTypeEnum.CORK:
                        category += "Заглушка";
                        break;
                    case ScsCableFittingTypeEnum.OTHER:
                        // OTHER uses the user's name, falling back to a fixed label when
                        // DbOtherName is null or empty.
                        if (string.IsNullOrEmpty(DbOtherName))
                        {
                            category += "Пользов. тип";
                        }
                        else
                        {
                            category += DbOtherName;
                        }
                        break;
                    case ScsCableFittingTypeEnum.JOINT:
                        category += "Соединение на стык";
                        break;
                }

                return category;
            }
        }
    }
}
