using Galmeria.Data;
using Galmeria.Studio.Reflection;
using Galmeria.SCS.DbObjects;

namespace Galmeria.OPS.DbObjects
    {
    using System;

    /// <summary>
    /// Объект библиотеки оборудования в БД. Представляет собой устройство окончания шлейфа.
    /// </summary>
    [DataType(Category = "Устройства\\Общие", Name = "OpsBusEndDevice", Text = "Устройство окончания шлейфа")]
    [ItemSerializable]
    public class DbOpsBusEndDevice : DbOpsDevice
        {
        #region CLASS_FIELDS
		/// <summary>
		/// Shared by all instances and null until SetEmptyObject has been called.
		/// </summary>
		private static IDbObject _dbEmptyRef;
        #endregion

        #region CONSTRUCTOR
        /// <summary>Инициализирует новый экземпляр класса <see cref="DbOpsBusEndDevice"/>.</summary>
        public DbOpsBusEndDevice()
        {
           // Loop end devices are hidden from the library tree.
           ShowTree = false;
        }
        #endregion

        #region PUBLIC_METHODS
        /// <summary>
        /// Тип объекта времени выполнения для этого объекта БД
        /// </summary>
        /// <returns>Type.</returns>
        public override Type ObjectType()
            {
            // Ties the library entry to its drawing class OpsBusEndDevice.
            return typeof(OpsBusEndDevice);
            }

		/// <summary>Установка GOST-объекта как 'пустого'.</summary>
		/// <param name="emptyObject">GOST-объект, который необходимо сделать 'пустым' объектом библиотеки</param>
		public override void SetEmptyObject(IDbObject emptyObject)
			{
			// Replaces the shared empty reference for every instance.
			_dbEmptyRef = emptyObject;
			}

		/// <summary>
		/// Пустой объект в РБД
		/// </summary>
		public static IDbObject EmptyObjRef
			{ get { return _dbEmptyRef; } }
        #endregion

        #region PUBLIC_PROPERTIES
        /// <summary>Изображение объекта</summary>
        public override Enum Image { get { return OpsImages.BusEndDevice; } }
        #endregion PUBLIC_PROPERTIES
        }

    }
