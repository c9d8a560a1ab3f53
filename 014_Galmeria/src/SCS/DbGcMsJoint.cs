/*
 * Describes a joint connector as a database-serializable part of a metal structure. It reports a
 * fixed category and text, keeps a reserve coefficient, and stores the selected connector series
 * as a reference string. That series is paired by name with a table type, the field "Series" and a
 * filter method that admits only JOINT fittings, and the icon switches with IsEnabled.
 */
using System;
using System.ComponentModel;
using Galmeria.Data;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    /// <summary>
    /// Соединитель на стык для элемента металлоконструкции
    /// </summary>
    [ItemSerializable]
    public class DbGcMsJoint : DbGcMsPart
    {
        public override bool IsSubDbElements { get { return true; } }

        public override string Category
        {
            get { return "Соединитель на стык"; }
        }

        public override string Text
        {
            get { return "Соединитель на стык"; }
        }

        /// <summary>
        /// Коэфициент запаса
        /// </summary>
        [DatabaseSerializable]
        [Property(Text = "Коэфициент запаса")]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        public double Coef
        {
            get { return _coef;}
            set
            {
                // Negative values are replaced by 1 rather than clamped to 0: -0.5 gives 1, while
                // 0 and 1.2 are kept as given.
                if (value < 0) _coef = 1;
                else _coef = value;
            }
        }
        private double _coef = 1;

        [PropertyOrder(900)]
        [Property(Text = "Соединитель на стык", TypeConverter = typeof(DbValueListConverter<string>), Category = "Соединитель на стык", HasResetMenuItem = true)]
        [DatabaseSerializable(PropertyType = DbSerializablePropertyType.Ref)]
        [DynamicPropertyFilter("IsEnabled", "True", "Да")]
        [DynamicPropertyFilter("IsUse", "True", "Да")]
        public string JointSeria { get; set; }

        public Type JointSeriaTable { get { return typeof(DbObjects.DbScsGcFitting); } }
        public string JointSeriaField { get { return "Series"; } }

        public bool JointSeriaFilter(DbObjects.DbScsGcFitting gutterFitting)
        {
            // Accepts only fittings whose type is JOINT; every other fitting type is rejected.
            if (gutterFitting.FittingType != ScsGutterFittingTypeEnum.JOINT) return false;
            return true;
        }
        public override Enum Image
        {
            get
            {
                if (IsEnabled)
                    return Galmeria.ObjectLib.WireCommon.Images.GcJoint;
                else
                    return Galmeria.ObjectLib.WireCommon.Images.GcJointNone;
            }
        }
    }
}
