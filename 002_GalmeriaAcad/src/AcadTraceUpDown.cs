/*
 * Models a through-riser vertical trace that can be far-linked to one object above and one below.
 * Each end is an AcadObjectRef created in the constructor with this trace as its owner. The
 * IFarLinkObject members expose the two ends as an up link and a down link, and clear whichever
 * end points at a removed object. The same references feed the IsTraceFarLinked and
 * GetFarLinkTrace overrides. The height properties write through to the base end heights and
 * regenerate the 3D view.
 */
using System.Collections.Generic;
using Galmeria.Reflection;
using Galmeria.Data;

namespace Galmeria.Acad
{
    public class AcadTraceUpDown : AcadVerticalCanalTrace, IFarLinkObject
    {
        #region Свойства

        AcadObjectRef  _upRef;
        AcadObjectRef _downRef;

        public AcadTraceUpDown()
        {
            // Both references are set here and not reassigned anywhere in this class, so the link
            // members below use them without null checks.
            _downRef = new AcadObjectRef(this);
            _upRef = new AcadObjectRef(this);

            // Assigning through the property goes through the TraceName override below, which
            // stores the value in the base.
            TraceName = "Сквозной подъем";

            // Both ends start fixed; these flags are inherited, not declared in this class.
            _isDownFixed = true;
            _isUpFixed = true;
        }



        /// <summary>
        /// Высота нижней точки  в метрах. 
        /// Для вертикального участка высоты нижней и верхней точки совпадают.
        /// </summary>
        [PropertyOrder(102)]
        [Property(Text = "Высота нижней точки (м)", ReadOnly = false, Category= "2. Проектные параметры")]
        public double LowHeight
        {
            get
            {
                return base.LowEndHeight;
            }
            set
            {
                base.LowEndHeight = value;

                // A fresh wrapper is bound to this trace's AcId, opened, changed and closed. The
                // using block disposes it even if setting the centre throws.
                using (IWsWoWrapper objWo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
                {
                    objWo.workWith(AcId);
                    objWo.Open();

                    // Only Z moves; X and Y are kept. Metres become millimetres (times 1000) and
                    // are then divided by AcadUnitSize to get drawing units. For example, 2.5 m
                    // with AcadUnitSize 1 gives Z = 2500, and with AcadUnitSize 1000 it gives Z =
                    // 2.5.
                    objWo.Center3D = new Point3d(objWo.Center3D.X, objWo.Center3D.Y, value * 1000 / AcadUnitSize);
                    objWo.Close();
                }

                // Regeneration runs after the wrapper is closed and disposed.
                Regen3D();
            }
        }

        /// <summary>
        /// Высота верхней точки  в метрах. 
        /// Для вертикального участка высоты нижней и верхней точки совпадают.
        /// </summary>
        [PropertyOrder(101)]
        [Property(Text = "Высота верхней точки (м)", ReadOnly = false, Category = "2. Проектные параметры")]
        public double UpHeight
        {
            get
            {
                return base.UpEndHeight;
            }
            set
            {
                // Unlike LowHeight, only the stored height changes here; the drawing object's
                // centre is left as it is before Regen3D.
                base.UpEndHeight = value;
                Regen3D();
            }
        }

        [UgoProperty(PrpType = PropertyType.Conditional)]
        public AcadObjectRef DownRef
        {
            get
            {
                return _downRef;
            }
        }

        [UgoProperty(PrpType = PropertyType.Conditional)]
        public AcadObjectRef UpRef
        {
            get
            {
                return _upRef;
            }
        }

        #endregion

        #region Маркировка

        [Galmeria.Reflection.Property(Text = "Имя участка", Category = "1. Маркировка")]
        [PropertyOrder(100)]
        public override string TraceName { get { return base.TraceName; } set { base.TraceName = value; } }
        #endregion

         #region IFarLinkObject Members

        string IFarLinkObject.FarLinkName
        {
            get { return TraceName; }
        }

        /// <summary>
        /// Builds a new list on each call with two entries: the up link first (isUp true), then the
        /// down link. Each entry carries the matching reference field as objRef.
        /// </summary>
        List<AcadFarLink> IFarLinkObject.getFarLinks()
        {
            List<AcadFarLink> returnList = new List<AcadFarLink>();

            AcadFarLink up = new AcadFarLink();
            up.isUp = true;
            up.name = "Подъем";
            up.objRef = _upRef;

            returnList.Add(up);

            AcadFarLink down = new AcadFarLink();
            down.isUp = false;
            down.name = "Спуск";
            down.objRef = _downRef;

            returnList.Add(down);
            return returnList;



        }

        /// <summary>
        /// Each end is compared by reference separately, so if both ends point at the same object,
        /// both are cleared. Clearing writes default(GlobalId) into AcId and keeps the reference
        /// object itself.
        /// </summary>
        void IFarLinkObject.RemoveLinkToObject(IAcadObject refObj)
        {
            if (_downRef.RefObject == refObj)
                _downRef.AcId = default(GlobalId);

            if (_upRef.RefObject == refObj)
                _upRef.AcId = default(GlobalId);
        }

        /// <summary>
        /// Only the end that was asked for is checked: the up reference for the upper level, the
        /// down reference otherwise. A null id on that end gives false even if the other end is
        /// linked.
        /// </summary>
        protected override bool IsTraceFarLinked(bool isUpLevel)
        {
            if (isUpLevel)
            {
                var id = _upRef.AcId;
                if (!id.IsNull)
                    return true;
            }

            if (!isUpLevel)
            {
                if (!_downRef.AcId.IsNull)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Mirrors IsTraceFarLinked: it returns the referenced object only when that end's AcId is
        /// not null, and returns null otherwise.
        /// </summary>
        protected override IAcadObject GetFarLinkTrace(bool isUpLevel)
        {
            if (isUpLevel)
            {
                var id = _upRef.AcId;
                if (!id.IsNull)
                    return _upRef.RefObject;

            }
            else
            {
                if (!_downRef.AcId.IsNull)
                    return _downRef.RefObject;
            }

            return null;
        }

        #endregion
    }
}
