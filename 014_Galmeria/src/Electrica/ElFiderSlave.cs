/*
 * Lets an object stand as a port slave, answering the port's questions about its name, database
 * name, image and owner by asking the parent object it is attached to. A parent that implements
 * IPortSlaveOwner supplies its own values first; otherwise the answers come from the parent's
 * title, its database reference and its image. The text colour shows whether a master is set. When
 * the master changes, the object tells its top node owner that its contents changed, so the owner
 * can react to the new link.
 */
using System;
using Galmeria.Acad;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Kit;
using Galmeria.Reflection;
using Galmeria.Utils;

namespace Galmeria.Electrica
{
    /// <summary>
    /// Класс связывающий группу с нагрузкой (устройством) <see cref="ElFiderSlave"/>
    /// </summary>
    [UgoType(3055, Text = "ElFiderSlave", Version = version, IsDo = true)]
    public class ElFiderSlave : AcadData, IFiderSlave, IPortSlave
    {
        public const int version = 2;

        #region Contructors
        /// <summary>
        /// Конструктор,необходимый для db-сервера объектов
        /// </summary>
        public ElFiderSlave()
            : base()
        {
            _isSlave = true;
            TitleName = "Подключение к группе (FiderSlave)";
        }
        #endregion Constructors

        #region IPortSlave Members

        /// <summary>
        /// Checks run in a fixed order: no parent gives null, an IPortSlaveOwner parent gives its
        /// PortSlaveTitle, and a CaeFider parent is prefixed with the main owner's title, so owner
        /// "A" and parent "B" give "A : B".
        /// </summary>
        string IPortSlave.SlaveName
        {
            get
            {
                if (ParentObject == null)
                {
                    return null;
                }
                if (ParentObject is IPortSlaveOwner)
                {
                    return (ParentObject as IPortSlaveOwner).PortSlaveTitle;
                }
                if (ParentObject is CaeFider)
                {
                    return MainOwner.TitleName + " : " + ParentObject.TitleName;
                }
                else
                {
                    return ParentObject.TitleName;
                }
            }
        }

        string IPortSlave.SlaveDbName
        {
            get
            {
                if (ParentObject == null)
                {
                    return null;
                }
                if (ParentObject is IPortSlaveOwner)
                {
                    return (ParentObject as IPortSlaveOwner).DbName;
                }
                // A parent that is neither IPortSlaveOwner nor IRefToDb makes the as-cast yield
                // null, and reading RefToDb then throws, so other parents must implement IRefToDb.
                if ((ParentObject as IRefToDb).RefToDb != null)
                {
                    return (ParentObject as IRefToDb).RefToDb.DbName;
                }
                // Reached when the parent's database reference is null.
                return null;
            }
        }

        Enum IPortSlave.Image
        {
            get
            {
                if (this.ParentObject == null)
                {
                    return null;
                }
                if (ParentObject is IPortSlaveOwner)
                {
                    return (ParentObject as IPortSlaveOwner).Image;
                }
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
                // Magenta marks a port with no master yet; green marks a connected one.
                if(Master==null)
                    return CwColors.Magenta;
                return CwColors.Green;
            }
        }
        #endregion

        /// <summary>
        /// Runs after the master changes; nothing happens when there is no top node owner to
        /// notify.
        /// </summary>
        protected override void OnChangeMaster()
        {
            var masterOwner = MainAcadNodeOwner;
            if (masterOwner == null)
                return;
            masterOwner.OnObjectChanged();
        }
    }
}
