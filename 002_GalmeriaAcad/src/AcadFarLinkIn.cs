/*
 * Models the entry end of a far link. The object owns a reference that points back to itself, plus
 * a single link record that is marked as not going up and carries the entry name. The far-link
 * interface hands that record out as a one-element list. GetFarLink answers only the up-level
 * request, returning whatever the reference currently resolves to.
 */
using System;
using System.Collections.Generic;
using Galmeria.Kit;
using Galmeria.Utils.NetLib;

namespace Galmeria.Acad
{
    public class AcadFarLinkIn : AcadFarLinkObject, IFarLinkObject
    {
        public const Int32 version = 2;
        AcadObjectRef _inRef;
        public AcadFarLinkIn()
            : base()
        {
            // The reference is built from this object itself, so until it is re-pointed or cleared
            // it resolves to the object that owns it.
            _inRef = new AcadObjectRef(this);
            TraceName = "Вход";

            _inLink.Value.isUp = false;
            _inLink.Value.name = "Вход";
            _inLink.Value.objRef = _inRef;
        }

        private string _traceName = "Без имени";
        [UgoPropertyAttribute]
        public string TraceName
        {
            get
            { return _traceName; }
            set
            { _traceName = value; }
        }

        protected ClearableEmpty<AcadFarLink> _inLink = new ClearableEmpty<AcadFarLink>();

        public override ITraceVertical GetFarLink(Boolean isUpLevel)
        {
            if (!isUpLevel)
                return null;
            return _inRef.RefObject as ITraceVertical;
        }

        #region IFarLinkObject Members
        string IFarLinkObject.FarLinkName
        {
            get { return TraceName; }
        }

        List<AcadFarLink> IFarLinkObject.getFarLinks()
        {
            return new List<AcadFarLink>() { _inLink.Value };
        }

        /// <summary>
        /// The refObj argument is ignored: any removal clears the one held reference by setting its
        /// id to GlobalId.Null.
        /// </summary>
        void IFarLinkObject.RemoveLinkToObject(IAcadObject refObj)
        {
            _inRef.AcId = GlobalId.Null;
        }
        #endregion

        [UgoPropertyAttribute(PrpType = PropertyType.Conditional)]
        public AcadObjectRef InRef
        {
            get { return _inRef; }
        }
    }
}
