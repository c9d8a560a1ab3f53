using System;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.SCS.DbObjects;

namespace Galmeria.OPS
    {
    using Data;
    using Studio.Reflection;


    /// <summary>
    /// Объект библиотеки оборудования в БД. Представляет собой усилители-коммутаторы речевого сигнала
    /// </summary>
    [DataType(Category = "Устройства\\Оповещение",
             Text = "Усилители звуковые")]
    [ItemSerializable]
    public class DbOpsSoundAmplifier : DbScsPanel
        {
        #region CLASS_FIELDS
    	/// <summary>
    	/// Static, so every instance shares the one empty library object; it stays null until
    	/// SetEmptyObject is called.
    	/// </summary>
    	private static IDbObject _dbEmptyRef;
        #endregion

        #region CONSTRUCTOR
        /// <summary>Инициализирует новый экземпляр класса <see cref="DbOpsSoundAmplifier"/>.</summary>
        public DbOpsSoundAmplifier()
        {
			// Amplifiers are shown in the library tree, unlike loop end devices, which hide
			// themselves.
			ShowTree = true;
        }
        #endregion

        #region PUBLIC_METHODS
        /// <summary>
        /// Type of RunTime object for this DbObject
        /// </summary>
        /// <returns>The 'carrier' type for this object</returns>
        public override Type ObjectType()
        {
            // The drawing object created for this library entry; it must stay in step with the
            // runtime class's own Db cast.
            return typeof(OpsSoundAmplifier);
        }


		/// <summary>
		/// Установка GOST-объекта как 'пустой'
		/// </summary>
		/// <param name="emptyObject">GOST-объект, который необходимо сделать 'пустым' объектом библиотеки</param>
		public override void SetEmptyObject(IDbObject emptyObject)
			{
			// Overwrites the shared reference for all instances; the last call wins.
			_dbEmptyRef = emptyObject;
			}

		/// <summary>
		///     Пустой объект в РБД
		/// </summary>
		public static IDbObject EmptyObjRef
			{ get { return _dbEmptyRef; } }
        #endregion

        #region PUBLIC_PROPERTIES
        /// <summary>Изображение.</summary>
        /// <value>The image.</value>
        public override Enum Image
            { get { return Galmeria.CAE.Images.CtrlPanel; } }
        #endregion
        }
    }
