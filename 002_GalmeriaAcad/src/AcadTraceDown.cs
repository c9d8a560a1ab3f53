/*
 * A vertical trace named "Спуск" whose lower end can hold a far link to another object through a
 * single AcadObjectRef. The constructor creates the reference, sets the name and sets the
 * down-fixed flag. The property grid can edit the low height but only shows the up height. The
 * far-link members expose one downward link only. Upper-level queries always answer false or null.
 * Lower-level queries depend on whether the reference id is null.
 */
using Galmeria.Reflection;

namespace Galmeria.Acad
{
    /// <summary> Спуск </summary>
    public class AcadTraceDown : AcadVerticalCanalTrace, IFarLinkObject
    {
        //Дальние связи
        private AcadObjectRef _downRef;

        public AcadTraceDown() : base()
        {
            // The reference is given this trace as its owner, and it is the only far link the
            // trace has.
            _downRef = new AcadObjectRef(this);

            TraceName = "Спуск";
            _isDownFixed = true;
        }

        #region Properties

        [Property(Text = "Высота нижней точки (м)", Category = "2. Проектные параметры", ReadOnly = false)]
        [PropertyOrder(102)]
        public double LowHeight
        {
            get { return LowEndHeight; }
            // Regen3D runs after the height is stored, so the 3D view is rebuilt from the new low
            // height.
            set { LowEndHeight = value; Regen3D(); }
        }

        [PropertyOrder(101)]
        [Property(Text = "Высота верхней точки (м)", Category = "2. Проектные параметры", ReadOnly = true)]
        public double UpHeight
        {
            get { return UpEndHeight; }
        }
        
        [UgoPropertyAttribute(PrpType = PropertyType.Conditional)]
        public AcadObjectRef DownRef
        {
            get { return _downRef; }
        }

        [Property(Text = "Имя участка", Category = "1. Маркировка")]
        [PropertyOrder(100)]
        public override string TraceName
        {
            get
            {
                return base.TraceName;
            }
            set
            {
                base.TraceName = value;
            }
        }
        #endregion

        #region IFarLinkObject Members

        string IFarLinkObject.FarLinkName
        {
            get { return TraceName; }
        }

        /// <summary>
        /// A new list is built on every call, holding exactly one downward entry (isUp false) that
        /// shares the live _downRef rather than a copy.
        /// </summary>
        System.Collections.Generic.List<AcadFarLink> IFarLinkObject.getFarLinks()
        {
            System.Collections.Generic.List<AcadFarLink> list = new System.Collections.Generic.List<AcadFarLink>();

            AcadFarLink f = new AcadFarLink();
            f.isUp = false;
            f.name = "Спуск";
            f.objRef = _downRef;
            list.Add(f);

            return list;
        }

        void IFarLinkObject.RemoveLinkToObject(IAcadObject refObj)
        {
            // refObj is ignored: the one down link is dropped by giving the reference a fresh
            // GlobalId, whatever object was passed.
            _downRef.AcId = new GlobalId();
        }

        protected override bool IsTraceFarLinked(bool isUpLevel)
        {
            // Only the lower end can be linked, so an upper-level query is answered false before
            // the reference is looked at.
            if (isUpLevel) return false;
            if (_downRef.AcId.IsNull) return false;
            return true;
        }
        protected override Galmeria.Acad.IAcadObject GetFarLinkTrace(bool isUpLevel)
        {
            if (isUpLevel) return null;
            // A null id means no link is set, so a null result covers both the upper level and an
            // unlinked lower end.
            if (!_downRef.AcId.IsNull)
                return _downRef.RefObject;

            return null;
        }
        #endregion
    }
}
