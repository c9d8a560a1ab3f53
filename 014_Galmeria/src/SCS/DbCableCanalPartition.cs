using System;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
	/// <summary>
	/// База данных Перегородки
	/// </summary>
	[DataType(Name = "DbCableCanalPartition", Text = "Перегородки", Category = "Кабеленесущие системы\\Короба")]
	public class DbCableCanalPartition : DbAcadDbData
	{
		/// <summary>
		/// Ссылка на пустой объект базы данных
		/// </summary>
		private static IDbObject _dbEmptyRef;
		/// <summary>
		/// Возвращает тип конкретизированного объекта
		/// </summary>
		/// <returns>Тип объекта</returns>
		public override Type ObjectType()
		{
			return typeof(ScsCableCanalPartition);
		}

		/// <summary>
		/// Создать на основе заданного объекта свойства ссылки на пустой объект
		/// </summary>
		/// <param name="emptyObject">Пустой объект</param>
		public override void SetEmptyObject(IDbObject emptyObject)
		{
			// The reference is static, so the last call sets the empty object shared by every
			// instance and by ScsCableCanalPartition.EmptyDbRef.
			_dbEmptyRef = emptyObject;
		}

		/// <summary>
		/// Ссылка на пустой объект базы данных
		/// </summary>
		public static IDbObject EmptyObjRef { get { return _dbEmptyRef; } }

		/// <summary>
		/// Получить строковое представление текущего экземпляра <see cref="Galmeria.Data.DbObject"/>
		/// </summary>
		/// <returns>Название объекта в базе данных</returns>
		public override string ToString()
		{
			return DbName;
		}

		/// <summary>
		/// Stored as an enum; BoxMeasureUnitDbEnum exposes the same value as an int for the
		/// database key.
		/// </summary>
		private ScsBoxMeasureUnit _boxMeasureUnit;
		/// <summary>Единица измерения в упаковке</summary>
		[PropertyOrder(108)]
		[DataFieldPrimitive(Text = "Единица измерения в упаковке", Category = "1. Общие параметры", DefaultValue = ScsBoxMeasureUnit.IN_METERS)]
		public ScsBoxMeasureUnit BoxMeasureUnit
		{
			get { return _boxMeasureUnit; }
			set { _boxMeasureUnit = value; }
		}

		/// <summary>
		/// Значение в БД переменной ключа <see cref="BoxMeasureUnit"/>
		/// </summary>
		public int BoxMeasureUnitDbEnum
		{
			get { return (int)BoxMeasureUnit; }
			// Any int is cast without a range check, so an unknown value only fails later in
			// LengthInBox.
			set { BoxMeasureUnit = (ScsBoxMeasureUnit)value; }
		}

		private double _countPerBox = 1;
		/// <summary>Кол-во в упаковке</summary>
		[PropertyOrder(109)]
		[DataFieldPrimitive(Text = "Кол-во в упаковке, м", Category = "1. Общие параметры", DefaultValue = 1d, DynamicPropertyText = true)]
		public double CountPerBox
		{
			get
			{
				// Guards a stored zero or negative so callers never divide by zero; the caller
				// sees 1 instead.
				if (_countPerBox <= 0) return 1d;
				return _countPerBox;
			}
			set
			{
				// Zero, negative and NaN inputs are replaced by 1, so the field holds a positive
				// value after any assignment through this setter.
				if (value > 0)
				{
					_countPerBox = value;
				}
				else _countPerBox = 1;
			}
		}

		/// <summary>
		/// Заголовок для <see cref="CountPerBox"/>
		/// </summary>
		public string CountPerBoxText
		{
			get
			{
				// The caption follows BoxMeasureUnit, so the same number reads as pieces or
				// metres; any unit other than segments is labelled in metres.
				switch (BoxMeasureUnit)
				{
					case ScsBoxMeasureUnit.IN_SEGMENTS:
						return "Кол-во в упаковке, шт";

					default:
						return "Кол-во в упаковке, м";
				}
			}
		}

		/// <summary>
		/// Длина в упаковке
		/// </summary>
		public double LengthInBox
		{
			get
			{
				switch (BoxMeasureUnit)
				{
					case ScsBoxMeasureUnit.IN_METERS:
						return CountPerBox;

					case ScsBoxMeasureUnit.IN_SEGMENTS:
						// Pieces times piece length gives metres, for example 10 pieces of 2 m
						// give 20 m per pack.
						return CountPerBox * Length;

					default:
						// Only the two known units are handled; an out-of-range enum value throws
						// here.
						throw new ArgumentOutOfRangeException();
				}
			}
		}

		private string _mass = string.Empty;
		/// <summary>
		/// Масса
		/// </summary>
		[DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
		[PropertyOrder(202)]
		public override string Mass
		{
			get { return _mass; }
			set { _mass = value; }
		}

		/// <summary>
		/// Высота перегородки [мм]
		/// </summary>
		[PropertyOrder(401)]
		[DataFieldPrimitive(Text = "Высота перегородки, мм", Category = "3. Габариты")]
		public double Height { get; set; }

		/// <summary>
		/// Длина перегородки [м]
		/// </summary>
		[PropertyOrder(401)]
		[DataFieldPrimitive(Text = "Длина перегородки, м", Category = "3. Габариты")]
		public double Length { get; set; }
	}
}
