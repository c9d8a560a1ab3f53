/*
 * Catalogue entry naming a cable system, which DbScsCord refers to through its CableSystemType
 * property. It holds only a display name and a database id; ToString returns the name.
 */
using System;
using Galmeria.Data;
using Galmeria.Studio;

namespace Galmeria.SCS
{
    [Serializable]
    [Data.DataType(Name = "ScsCableSystemType", Text = "Типы кабельных систем", Category = "Кабельно-проводниковая продукция")]
    public class ScsCableSystemType : IDbIdProvider, INotSpecExtraEquipment
    {

        private string _dbName = "";
        [DataFieldPrimitive(Text = "Кабельная система", Main = true)]
        public string DbName
        {
            get { return _dbName; }
            set { _dbName = value; }
        }

        /// <summary>
        /// Set to -1 so that a new, unsaved entry can be told apart from one that has an id
        /// assigned.
        /// </summary>
        private int _dbId = -1;
        public int DbId
        {
            get { return _dbId; }
            set { _dbId = value; }
        }

        public override string ToString()
        {
            return DbName;
        }

    }
}
