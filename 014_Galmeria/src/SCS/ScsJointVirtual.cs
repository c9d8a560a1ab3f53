/*
 * Makes a serializable virtual joint that sets the shared joint type to itself once, when the
 * class is first used.
 */
using System;
using Galmeria.Acad;
using Galmeria.Utils.NetLib;

namespace Galmeria.SCS
{
    #region ScsJointVirtual

    [Serializable]
    public class ScsJointVirtual : AcadJointVirtual
    {
        public const int version = 2;

        /// <summary>
        /// The type initializer runs before the first instance is created or a static member is
        /// used, so the joint type is set before any base code reads it.
        /// </summary>
        static ScsJointVirtual()
        {
            _jointType.Value = typeof(ScsJointVirtual);
        }
        
        #region Constructors
        
        /// <summary>
        /// public конструктор для Сервера объектов
        /// </summary>
        public ScsJointVirtual()
            : base()
        {
        }

        #endregion
    }
    #endregion ScsJointVirtual
}
