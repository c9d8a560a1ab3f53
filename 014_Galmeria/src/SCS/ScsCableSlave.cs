/*
 * Marks an incoming cable port on a drawing object, registered as graphic type 2040. It starts as
 * a slave titled for an incoming cable. Through IPortSlave it reports its owner node's title, an
 * empty database name, its parent object as owner, and black text.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;


namespace Galmeria.SCS
{
    [UgoType(2040, Text = "ScsCabelSlave", Version = version, IsDo = true)]
    public class ScsCableSlave : AcadData, IPortSlave, IPortMasterSlave, IPortArchitecture
    {
        /// <summary>
        /// Used by the UgoType attribute as the stored type version.
        /// </summary>
        public const int version = 2;
        public ScsCableSlave()
        {
            _isRemaningContent = false;
            _isSlave = true;
            TitleName = "Вх. кабель";
        }


        protected override string ContentNameDefault
        {
            get { return "Вх. кабель"; }
        }
        #region IPortSlave

        string IPortSlave.SlaveName
        {
            get
            {
                // Empty name when the port has no main node owner.
                if (MainAcadNodeOwner != null)
                    return MainAcadNodeOwner.TitleName;
                else
                    return "";
            }
        }

        string IPortSlave.SlaveDbName
        {
            get { return ""; }
        }

        object IPortSlave.SlaveOwner
        {
            get { return ParentObject; }
        }

        Utils.CwColor IPortSlave.TextColor
        {
            get { return Utils.CwColors.Black; }
        }

        #endregion

        public override Enum Image
        {
            get
            {
                return ObjectLib.WireCommon.Images.InCable;
            }
        }
        
    }

}
