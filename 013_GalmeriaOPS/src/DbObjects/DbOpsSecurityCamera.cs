using System;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio.Reflection;

namespace Galmeria.OPS.DbObjects
{
	/// <summary>
	/// Камера видеонаблюдения
	/// </summary>
	[DataType( Text = "Камеры", Name = "DbSecurityCamera", Category = "Устройства\\Видеонаблюдение" )]
	[ItemSerializable]
	public class DbOpsSecurityCamera : DbOpsDevice, IDeviceType
	{
		/// <summary>
		/// Static, shared by all camera records; the last SetEmptyObject call wins.
		/// </summary>
		private static IDbObject _dbEmptyRef;
		private OpsCameraTypeEnum _cameraType;
		private double _horizontalSize;
		private double _verticalSize;
		private DbOpsDeviceType _deviceType;
		/// <summary>
		/// Starts at 1.0 rather than 0 because the setter rejects non-positive values, so the field
		/// could otherwise never leave an invalid value.
		/// </summary>
		private double _focalDistance = 1.0;

		/// <summary>
		/// Тип данных, ктролируемый данным объектом
		/// </summary>
		/// <returns></returns>
		public override Type ObjectType()
		{
			return typeof (OpsSecurityCamera);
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
		/// Комплектация камеры
		/// </summary>
		[PropertyOrder( 200 )]
		[DataFieldPrimitive( Text = "Комплектация камеры", Category = "2. Технические данные", Name = "CameraType" )]
		public OpsCameraTypeEnum CameraType
		{
			get { return _cameraType; }
			// Unlike the video device, this setter does not report a category change.
			set { _cameraType = value; }
		}

		/// <summary>
		/// Комплектация камеры
		/// </summary>
		public int CameraTypeDbEnum
		{
			get { return (int)CameraType; }
			set { CameraType = (OpsCameraTypeEnum)value; }
		}

		/// <summary>
		/// Фокусное расстояние, мм
		/// </summary> 
		[DynamicPropertyFilter( "CameraType", new[] { "MONOBLOCK", "1" } )]
		[DataFieldPrimitive( Text = "Фокусное расстояние, мм", Category = "2. Технические данные", Name = "FocalDistance" )]
		[PropertyOrder( 202 )]
		public double FocalDistance
		{
			get { return _focalDistance; }
			set
			{
			    // Zero or negative input is silently ignored and the previous value kept; no
			    // exception is raised.
			    if ( value <= 0 )
			        return;
			    _focalDistance = value;
			}
		}

		/// <summary>
		/// Горизонтальный размер матрицы, мм
		/// </summary> 
		[PropertyOrder( 203 )]
		[DataFieldPrimitive( Text = "Горизонтальный размер матрицы, мм", Category = "2. Технические данные", Name = "HorizontalSize" )]
		public double HorizontalSize
		{
			// Starts at 0 and keeps 0 until a positive value is set, since the setter drops
			// non-positive input.
			get { return _horizontalSize; }
			set
			{
			    if ( value <= 0 )
			        return;
			    _horizontalSize = value;
			}
		}

		/// <summary>
		/// Вертикальный размер матрицы, мм
		/// </summary> 
		[PropertyOrder( 204 )]
		[DataFieldPrimitive( Text = "Вертикальный размер матрицы, мм", Category = "2. Технические данные", Name = "VerticalSize" )]
		public double VerticalSize
		{
			// Same rule as HorizontalSize: starts at 0, only positive values are stored.
			get { return _verticalSize; }
			set
			{
			    if ( value <= 0 )
			        return;
			    _verticalSize = value;
			}
		}

		/// <summary>
		/// тип камеры
		/// </summary>
		[DataFieldParent( Text = "Тип устройства", Category = "2. Технические данные", Name = "TrainType" )]
		[PropertyOrder( 199 )]
		public virtual DbOpsDeviceType DeviceType
		{
			get { return _deviceType; }
			set { _deviceType = value; }
		}

		/// <summary>
		/// Признак, что камера является "коплексной"
		/// </summary>
		public bool IsComplexCamera()
		{
			return CameraType == OpsCameraTypeEnum.COMLEX;
		}  
		
		/// <summary>
		/// Образ записи, используемый диалогом выбора
		/// </summary>
		public override Enum Image
		{
			get { return OpsImages.SecurityCamera; }
		}
	}
}
