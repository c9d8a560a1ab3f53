/*
 * Room label drawn as a circle note, registered as UGO type 2015 at version 5 and hidden from the
 * UGO editor. It carries editable room data: description, floor, building number, room number,
 * area and category. Each field is marked with UgoProperty for storage and with
 * Reflection.Property for the property grid. It also lists the objects attached to the room
 * through its slave references.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Studio.DocCore;
using Galmeria.Studio.Tree;
using System.Windows.Forms;

namespace Galmeria.SCS
{
    [UgoType(2015, Version = 5, Text = "Обозначение комнаты", IsVisibleInUgoEditor = false)]
    [Serializable()]
    public class ScsRoomCircleNote : AcadCircleNote
    {

        private int _buildingIndex = 1;
        private string _roomDescription = "Помещение";
        private string _roomCategory = "";

        /// <summary>
        /// Describe class cople stored into ulo file
        /// </summary>
        public new const int version = 5;

        #region Fields

        /// <summary>
        /// The room number, floor and area start at zero until they are set through the properties.
        /// </summary>
        private double _roomNumber;
        private int _roomFloor;
        private double _roomArea;

        #endregion

        #region Slave Management

        /// <summary>
        /// Builds a new list from SlaveList on every read and skips references whose RefObject is
        /// null. The result holds only resolved objects, and adding to or removing from it does not
        /// change the slave list.
        /// </summary>
        public List<IAcadObject> RoomObjects
        {
            get
            {
                List<IAcadObject> ret = new List<IAcadObject>();
                foreach (AcadObjectRef slave in SlaveList)
                {
                    IAcadObject so = slave.RefObject;
                    if (so != null)
                    {
                        ret.Add(so);
                    }
                }
                return ret;
            }
        }

        #endregion

        #region Room fields

        [Reflection.Property(Text = "Описание помещения:", Category = "Характеристики")]
        [UgoProperty]
        public string RoomDescription
        {
            get { return _roomDescription; }
            set { _roomDescription = value; }
        }


        [Reflection.Property(Text = "Номер этажа:", Category = "Характеристики")]
        [UgoProperty]
        public int RoomFloor
        {
            get { return _roomFloor; }
            set { _roomFloor = value; }
        }


        [Reflection.Property(Text = "Номер здания:", Category = "Характеристики")]
        [UgoProperty]
        public int BuildingIndex
        {
            get { return _buildingIndex; }
            set { _buildingIndex = value; }
        }


        /// <summary>
        /// Backed by _roomNumber and typed as a double, so a fractional room number is kept as
        /// entered.
        /// </summary>
        [Reflection.Property(Text = "Номер помещения D:", Category = "Характеристики")]
        [UgoProperty]
        public double RoomIndexD
        {
            get { return _roomNumber; }
            set { _roomNumber = value; }
        }


        [Reflection.Property(Text = "Площадь м^2:", Category = "Характеристики")]
        [UgoProperty]
        public double RoomArea
        {
            get { return _roomArea; }
            set { _roomArea = value; }
        }

        [Reflection.Property(Text = "Категория:", Category = "Характеристики")]
        [UgoProperty]
        public string RoomCategory
        {
            get { return _roomCategory; }
            set { _roomCategory = value; }
        }

        #endregion

        #region Image
        /// <summary>
        /// Overrides the base image with null, so this note type supplies no image enum.
        /// </summary>
        public override Enum Image
        {
            get { return null; }
        }

        #endregion
    }
}
