/*
 * A vertical canal trace fixed at its upper end that can link to one far object above it through
 * an object reference it owns. IFarLinkObject callers see that reference as the single far link,
 * flagged isUp. The base class asks IsTraceFarLinked and GetFarLinkTrace, which report the link
 * only for the upper level and only while the reference id is not null.
 */
using System.Collections.Generic;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.DataBase;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Utils;
using Galmeria.Utils.NetLib;

namespace Galmeria.Acad
{
    public class AcadTraceUp : AcadVerticalCanalTrace, IFarLinkObject
    {
		private AcadObjectRef _upRef;

		public AcadTraceUp()
		{
			// The reference is created with this trace as its owner.
			_upRef = new AcadObjectRef(this);
			TraceName = "Подъем";
			// This base-class field is what ITraceVertical.IsFixedUp reports.
			_isUpFixed = true;
		}

        [Property(Text = "Высота нижней точки (м)",
            Category = "2. Проектные параметры",
            ReadOnly = true)]
        [PropertyOrder(102)]
		public double LowHeight
		{
			get
			{
				return LowEndHeight;
			}
		}

		[PropertyOrder(101)]
		[Property(Text = "Высота верхней точки (м)", 
            Category = "2. Проектные параметры", 
            ReadOnly = false)]
		public double UpHeight
		{
			get
			{
				return UpEndHeight;
			} set
			{
				UpEndHeight = value;
				// The 3D view is regenerated after the height changes, so the drawn length
				// follows.
				Regen3D();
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

		[Property(Text = "Имя участка", 
            Category = "1. Маркировка")]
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

        string IFarLinkObject.FarLinkName
        {
            get
            {
                return this.TraceName;
            }
        }

		List<AcadFarLink> IFarLinkObject.getFarLinks()
		{
			var result = new List<AcadFarLink>();
			var upLink = new AcadFarLink();
			upLink.isUp = true;
			upLink.name = "Подъем";
			upLink.objRef = _upRef;
		    result.Add(upLink);
		    return result;
		}

        void IFarLinkObject.RemoveLinkToObject(IAcadObject refObj)
        {
            // refObj is not consulted; the single link is always reset to a default id, which then
            // counts as unlinked.
            _upRef.AcId = new GlobalId();
        }

		protected override bool IsTraceFarLinked(bool isUpLevel)
		{
			if (!isUpLevel)
				return false;
			if (_upRef.AcId.IsNull)
				return false;
			return true;
		}

		protected override IAcadObject GetFarLinkTrace(bool isUpLevel)
		{
			if (!isUpLevel)
				return null;
			if (!_upRef.AcId.IsNull)
				return _upRef.RefObject;
			return null;
		}
	}
}
