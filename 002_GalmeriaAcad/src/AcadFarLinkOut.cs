/*
 * Represents the output end of a far link. It holds an AcadObjectRef to the linked object and a
 * single AcadFarLink record built in the constructor, marked as upward and named "Выход", which is
 * the only link it reports. GetFarLink resolves only toward the upper level. RemoveLinkToObject
 * breaks the link by giving the reference a new GlobalId.
 */
using System.Collections.Generic;
using Galmeria.Utils;
using Galmeria.Utils.NetLib;

namespace Galmeria.Acad
{
    public class AcadFarLinkOut : AcadFarLinkObject, IFarLinkObject
    {
        #region Версия

        public new const int version = 2;

        #endregion

        #region Конструктор
        public AcadFarLinkOut()
        {
            _outRef = new AcadObjectRef(this);

            // Replaces the "Без имени" default from the field initializer.
            TraceName = "Выход";

            _outLink.Value.isUp = true;
            _outLink.Value.name = "Выход";
            _outLink.Value.objRef = _outRef;
        }

        #endregion

        #region AcadFarLinkObject

        public override ITraceVertical GetFarLink(bool isUpLevel)
        {
            // Gives null when the referenced object is not an ITraceVertical; a lower-level
            // request always gives null.
            if (isUpLevel) return _outRef.RefObject as ITraceVertical;

            return null;
        }

        #endregion

        #region Свойства

        [UgoPropertyAttribute]
        public string TraceName
        {
            get { return _traceName; }
            set { _traceName = value; }
        }

        #endregion

        #region IFarLinkObject

        string IFarLinkObject.FarLinkName
        {
            get { return TraceName; }
        }

        List<AcadFarLink> IFarLinkObject.getFarLinks()
        {
            // A new list holding the one stored record is built on each call.
            return new List<AcadFarLink> { _outLink.Value };
        }

        void IFarLinkObject.RemoveLinkToObject(IAcadObject refObj)
        {
            // The refObj argument is not examined; the reference is reset whichever object is
            // passed.
            _outRef.AcId = new GlobalId();
        }

        #endregion

        #region Поля

        private AcadObjectRef _outRef;
        private string _traceName = "Без имени";

        protected ClearableEmpty<AcadFarLink> _outLink = new ClearableEmpty<AcadFarLink>();

        [UgoPropertyAttribute(PrpType = PropertyType.Conditional)]
        public AcadObjectRef OutRef
        {
            get { return _outRef; }
        }

        #endregion
    }
}
