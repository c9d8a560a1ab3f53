using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;
using System;

namespace Galmeria.OPS.DbObjects
{
    /// <summary>
    /// Устройство защиты от КЗ
    /// </summary>
    [ItemSerializable()]
    [DataType(Name = "OpsShortCircuitProtectionDevice", Text = "Устройства защиты от КЗ", Category = DbOpsCategoryList.OpsCommonDevice)]
    public sealed class DbOpsShortCircuitProtectionDevice : DbOpsDevice
    {
        /// <summary>
        /// Пусташка для отображения устройств в таблице обобщения в "Настройка кабелей" - "Выбор устройства" 
        /// </summary>
        private static IDbObject _dbEmptyRef;

        /// <summary>
        /// Устройство защиты от КЗ
        /// </summary>
        public DbOpsShortCircuitProtectionDevice()
        {
            // Kept out of the device tree; the constructor sets no other state.
            ShowTree = false;
        }

        public override Type ObjectType()
        {
            return typeof(OpsShortCircuitProtectionDevice);
        }

        /// <summary>
        /// The reference is static, so each call replaces the placeholder for every instance of
        /// this type, and the last call wins.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            _dbEmptyRef = emptyObject;
        }

        /// <summary>
        /// Null until SetEmptyObject has been called at least once.
        /// </summary>
        public static IDbObject EmptyObjRef
        {
            get { return _dbEmptyRef; }
        }

        public override System.Enum Image
        {
            // Shares the unsolder box image rather than having an image of its own.
            get { return OpsImages.UnsolderBox; }
        }
    }
}
