/*
 * Spec-table row for a cable canal partition, linked to a DbCableCanalPartition record. The
 * canal's measure unit decides whether the quantity stays in metres or is rounded up to whole
 * pieces or whole boxes.
 */
using System;
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.SCS
{
	/// <summary>
	/// Таблица Короба: Перегородки
	/// </summary>
	[SpecTable(Text = "Короба: Перегородки", Category = @"Оборудование системы кабельных каналов\Короба")]
	public class ScsCableCanalPartition : AcadDbData
	{
		/// <summary>Ссылка на базу данных</summary>
		[SpecField(Text = "Привязка к БД")]
		public DbCableCanalPartition Db
		{
			get { return DbRef as DbCableCanalPartition; }
		}

		/// <summary>
		/// Возвращает пустую ссылку на базу данных
		/// </summary>
		/// <returns>Пустая ссылка на базу данных</returns>
		protected override IDbObject EmptyDbRef()
		{
			return DbCableCanalPartition.EmptyObjRef;
		}

		/// <summary>Количество (By user select) [ед. изм.]</summary>
		[SpecField(Text = "Количество (By user select)")]
		public double SpecCountByUserSelect
		{
			get
			{
				switch (SpecCableCanalRefToDb.CableMeasureUnit)
				{
					case CanalMeasureUnit.METRE:
						return SpecCount;

					case CanalMeasureUnit.PIECE:
						{
							if (Db.Length <= 0) return SpecCount;

                            // Rounds up to whole pieces: SpecCount 7 with Length 2 gives
                            // Ceiling(3.5) = 4, which returns 8.
                            var scalar = Math.Ceiling(SpecCount / Db.Length);
							return scalar * Db.Length;
						}

					case CanalMeasureUnit.BOX:
						{
							if (Db.Length <= 0) return SpecCount;
							if (Db.CountPerBox <= 0) return SpecCount;


						    // LengthInBox is either CountPerBox metres or CountPerBox × Length.
						    // With 10 segments of 2 per box and SpecCount 25, this gives
						    // Ceiling(1.25) = 2 boxes, which returns 40.
						    var scalar = Math.Ceiling(SpecCount / Db.LengthInBox);
						    return scalar * Db.LengthInBox;
						}

					default:
						throw new ArgumentOutOfRangeException();
				}

			}
		}

		/// <summary>Единица измерения (By user select)</summary>
		[SpecField(Text = "Единица измерения (By user select)")]
		public string SpecCountMeasureUnit
		{
			get
			{
				return "м";
			}
		}

		public override string ToString()
		{
			return string.Format("{0} [{1}шт.]", Db.DbName, SpecCount);
		}

	}
}
