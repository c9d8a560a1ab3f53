/*
 * Database record for video surveillance equipment whose equipment type chooses both its category
 * path and its picture. The empty-reference object is held statically for the whole type.
 */
using System;
using Galmeria.Data;
using Galmeria.Studio.Reflection;
using Galmeria.Reflection;

namespace Galmeria.OPS.DbObjects
{
	/// <summary>
	/// Оборудование видеонаблюдения
	/// </summary>
	[DataType( Text = "Оборудование", Name = "DbOpsVideoDevices", Category = "Устройства\\Видеонаблюдение" )]
	[ItemSerializable]
	public sealed class DbOpsVideoDevice : DbOpsDevice
	{
		/// <summary>
		/// Static, so SetEmptyObject on any instance replaces the value EmptyObjRef returns for all
		/// instances.
		/// </summary>
		private static IDbObject _dbEmptyRef;
		private string _dbOtherDeviceType = "";
		private OpsVideoDeviceTypeEnum _videoDeviceType;

		/// <summary>
		/// Тип данных, ктролируемый данным объектом
		/// </summary>
		/// <returns></returns>
		public override Type ObjectType()
		{
			return typeof (OpsVideoDevice);
		}

		/// <summary>
		/// установить пустую ссылку
		/// </summary>
		/// <param name="emptyObject"></param>
		public override void SetEmptyObject( IDbObject emptyObject )
		{
			_dbEmptyRef = emptyObject;
		}

		/// <summary>
		/// пустая ссылка
		/// </summary>
		public static IDbObject EmptyObjRef
		{
			get { return _dbEmptyRef; }
		}

		/// <summary>
		/// Тип оборудования
		/// </summary>
		[PropertyOrder( 200 )]
		[DataFieldPrimitive( Text = "Тип оборудования", Category = "2. Технические данные", AllowFilter = true )]
		public OpsVideoDeviceTypeEnum VideoDeviceType
		{
			get { return _videoDeviceType; }
			// Uses the same helper as DbOtherDeviceType, since both values feed DbCategory.
			set { SetCategoryChangedValue( ref _videoDeviceType, value ); }
		}

		/// <summary>
		/// Тип оборудования
		/// </summary>
		public int VideoDeviceTypeDbEnum
		{
			// Integer view of VideoDeviceType. Setting it casts without a range check and still
			// passes through the VideoDeviceType setter.
			get { return (int)VideoDeviceType; }
			set { VideoDeviceType = (OpsVideoDeviceTypeEnum)value; }
		}

		/// <summary>
		/// Тип оборудования(если тип не стандратный)
		/// </summary>
		[PropertyOrder( 201 )]
		[DataFieldPrimitive( Text = "Тип пользовательского оборудования", Category = "2. Технические данные" )]
		[DynamicPropertyFilter( "VideoDeviceType", "4" )]
		public string DbOtherDeviceType
		{
			get { return _dbOtherDeviceType; }
			set { SetCategoryChangedValue( ref _dbOtherDeviceType, value ); }
		}

		/// <summary>
		/// Категория устройства
		/// </summary>
		public override string DbCategory
		{
			get
			{
				// Puts a type folder before the base category, e.g. MUX gives "Мультиплексоры" +
				// "\\" + base. OTHER uses the user text, or "Польз. тип" when that is empty. A
				// type matched by no case leaves the prefix empty, so the result starts with the
				// separator.
				var str = string.Empty;

				switch ( VideoDeviceType )
				{
					case OpsVideoDeviceTypeEnum.COMMUTATOR:
						str += "Коммутаторы";
						break;
					case OpsVideoDeviceTypeEnum.MUX:
						str += "Мультиплексоры";
						break;
					case OpsVideoDeviceTypeEnum.QUADRATOR:
						str += "Квадраторы";
						break;
					case OpsVideoDeviceTypeEnum.VIDEO_SPLITTER:
						str += "Видеоразветвители";
						break;
					case OpsVideoDeviceTypeEnum.OTHER:
						if ( !string.IsNullOrEmpty( DbOtherDeviceType ) )
							str += DbOtherDeviceType;
						else
							str += "Польз. тип";

						break;
				}

				return str + "\\" + base.DbCategory;
			}
		}

		/// <summary>
		/// Номер изоборажения
		/// </summary>
		public override Enum Image
		{
			get
			{
				// OTHER and any unlisted type fall back to the multiplexer picture.
				switch ( VideoDeviceType )
				{
					case OpsVideoDeviceTypeEnum.VIDEO_SPLITTER:
						return OpsImages.VideoSplitter;
					case OpsVideoDeviceTypeEnum.QUADRATOR:
						return OpsImages.Quadrator;
					case OpsVideoDeviceTypeEnum.MUX:
						return OpsImages.Mux;
					case OpsVideoDeviceTypeEnum.COMMUTATOR:
						return OpsImages.VideoCommutator;
					case OpsVideoDeviceTypeEnum.OTHER:
						return OpsImages.Mux;
					default:
						return OpsImages.Mux;
				}
			}
		}
	}
}
