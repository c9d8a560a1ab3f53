/*
 * Carries three data ids and a connector type for creating a drawing object's data. Every id
 * starts at -1 and keeps that value until it is assigned. The connector type stays null until it
 * is set.
 */
using System;

namespace Galmeria.Acad
{
    public class WoDataCreatorInfo
    {
        private int _nodeDataId = -1;
        private int _fittDataId = -1;
        private int _connDataId = -1;
        private Type _connType;

        public int NodeDataId
        {
            get { return _nodeDataId; }
            set { _nodeDataId = value; }
        }

        public int FittDataId
        {
            get { return _fittDataId; }
            set { _fittDataId = value; }
        }

        public int ConnDataId
        {
            get { return _connDataId; }
            set { _connDataId = value; }
        }

        public Type ConnType
        {
            get { return _connType; }
            set { _connType = value; }
        }
    }
}
