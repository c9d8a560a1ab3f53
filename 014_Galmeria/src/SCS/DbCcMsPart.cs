/*
 * Declares serializable part kinds for a cable carrier set, each deriving from DbCcMsPart and
 * overriding Category and Text with fixed Russian labels. Cover and partition belong to the
 * straight-section set. Flat angle, vertical angle, tee and end cap belong to the
 * connecting-elements set. The joint kind overrides nothing, so its Category and Text come from
 * DbCcMsPart. Every overriding getter returns a literal, so the labels are identical for every
 * instance of a kind.
 */
using Galmeria.Studio;
using Galmeria.Studio.Reflection;

namespace Galmeria.SCS
{
    [ItemSerializable]
    public class DbCcMsCover : DbCcMsPart
    {
        /// <summary>
        /// Shared with DbCcMsPartition, so both kinds report the same straight-section group
        /// string.
        /// </summary>
        public override string Category
        {
            get
            {
                return "Комплектация прямой секции";
            } 
        }

        public override string Text
        {
            get
            {
                return "Крышка";
            }
        }
    }
    [ItemSerializable]
    public class DbCcMsPartition : DbCcMsPart
    {
        public override string Category
        {
            get
            {
                return "Комплектация прямой секции";
            }
        }

        public override string Text
        {
            get
            {
                return "Перегородка";
            }
        }
    }

    [ItemSerializable(Name = "DbCcMsBend")]
    public class DbCcMsPlainBend : DbCcMsPart
    {
        /// <summary>
        /// The four connecting-element kinds return an identical string here; editing one literal
        /// makes that kind's category differ from the other three.
        /// </summary>
        public override string Category
        {
            get
            {
                return "Комплектация соединительных элементов";
            }
        }

        public override string Text
        {
            get
            {
                return "Плоский угол";
            }
        }
    }
    [ItemSerializable(Name = "DbCcMsVerticalBend")]
    public class DbCcMsBend : DbCcMsPart
    {
        public override string Category
        {
            get
            {
                return "Комплектация соединительных элементов";
            }
        }

        public override string Text
        {
            get
            {
                return "Вертикальный угол";
            }
        }
    }
    [ItemSerializable]
    public class DbCcMsTriple : DbCcMsPart
    {
        public override string Category
        {
            get
            {
                return "Комплектация соединительных элементов";
            }
        }

        public override string Text
        {
            get
            {
                return "Тройники";
            }
        }
    }
    [ItemSerializable]
    public class DbCcMsCork : DbCcMsPart
    {
        public override string Category
        {
            get
            {
                return "Комплектация соединительных элементов";
            }
        }

        public override string Text
        {
            get
            {
                return "Заглушка";
            }
        }
    }
    [ItemSerializable]
    public class DbCcMsJoint : DbCcMsPart
    {

    }
}
