/*
 * A vertical trace node that stores the drawing object's center as its position on attach and
 * rewrites the object's tooltip on save. LowHeight and UpHeight expose the base class's end
 * heights as read-only grid properties.
 */
using Galmeria.Utils;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio;
using Galmeria.Data.UI;
using Galmeria.Common.Nets;

namespace Galmeria.Acad
{
    public class AcadVerticalTrace : AcadVerticalCanalTrace, IAcadVerticalTrace, Galmeria.Common.Nets.INode
    {
        public new const int version = 3;

        #region public members

        public override void Attach(IWsWoWrapper wo)
        {
            base.Attach(wo);
            // Position is set after the base attach and is kept until the next attach;
            // AcadVerticalTraceObject uses its X and Y when it moves the object.
            Position = wo.Center;
        }

        public override void OnSave(IWsWoWrapper wo)
        {
            base.OnSave(wo);
            // The tooltip is written after the base save has run.
            wo.TooltipString = GetTooltipString();
        }

        Point3d _position;
        public Point3d Position { set { _position = value; } get { return _position; } }

        [Property(Text = "Высота нижней точки (м)", Category = "2. Проектные параметры", ReadOnly = true)]
        [PropertyOrder(102)]
        public virtual double LowHeight  // height in meters
        {
            get { return LowEndHeight; }
        }

        [Property(Text = "Высота верхней точки (м)", Category = "2. Проектные параметры", ReadOnly = true)]
        [PropertyOrder(101)]
        public virtual double UpHeight   // height in meters
        {
            get { return UpEndHeight; }
        }
        #endregion
    }
}
