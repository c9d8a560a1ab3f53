/*
 * Presents a section's slave end to port consumers by reporting its parent object's title,
 * database name and image, taking them from the parent's IPortSlaveOwner members when the parent
 * implements that interface and from the parent itself otherwise.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Utils;

namespace Galmeria.Electrica
{
    [UgoType(3056, Text = "ElSectionSlave", Version = version, IsDo = true)]
    public class ElSectionSlave : AcadData, ISectionSlave
    {
        public const int version = 2;

        public ElSectionSlave()
        {
            // Marks the object as the slave side of a master/slave link; ElSwitchSection sets the
            // master flag instead.
            _isSlave = true;
            TitleName = "ElSectionSlave";
        }

        #region IPortSlave Members

        string IPortSlave.SlaveName
        {
            get
            {
                // With no parent there is nothing to describe, so an empty name is returned.
                if (ParentObject == null) return string.Empty;
                if (ParentObject is IPortSlaveOwner) return (ParentObject as IPortSlaveOwner).PortSlaveTitle;
                return ParentObject.TitleName;
            }
        }

        string IPortSlave.SlaveDbName
        {
            get
            {
                if (ParentObject == null) return string.Empty;
                if (ParentObject is IPortSlaveOwner) return (ParentObject as IPortSlaveOwner).DbName;
                // A parent that is not an IPortSlaveOwner gives its DbName through its RefToDb
                // reference; without a reference the name is empty.
                return (ParentObject as Data.IRefToDb).RefToDb != null
                           ? (ParentObject as Data.IRefToDb).RefToDb.DbName
                           : string.Empty;
            }
        }

        Enum IPortSlave.Image
        {
            get
            {
                if (ParentObject == null) return null;
                if (ParentObject is IPortSlaveOwner) return (ParentObject as IPortSlaveOwner).Image;
                return ParentObject.Image;
            }
        }

        object IPortSlave.SlaveOwner
        {
            get { return ParentObject; }
        }

        CwColor IPortSlave.TextColor
        {
            get
            {
                // Magenta shows a slave not yet linked to any master, green one that is linked.
                if (Master == null)
                    return CwColors.Magenta;
                return CwColors.Green;
            }
        }

        #endregion
    }
}
