/*
 * Holds the database records for the fittings that go with a cable canal: cover, partition, flat
 * bend, inside and outside angles, cork, joint, and a list of tee pieces. Each property carries a
 * caption, a category ("1. Секция прямая" or "2. Соединительные элементы"), a ReadOnly flag and a
 * PropertyOrder value. The class only stores references; it does not choose or check them.
 */
using Galmeria.Reflection;
using Galmeria.SCS.DbObjects;

using System.Collections.Generic;

namespace Galmeria.SCS
{
	/// <summary>
	/// Крепеж
	/// </summary>
	public class CableCanalFittings
	{
		/// <summary>База данных. Крышка</summary>
		[Property(Text = "Крышка", Category = "1. Секция прямая", ReadOnly = true)]
		[PropertyOrder(100)]
		public DbCableCanalCover DbCover { get; set; }

		/// <summary>База данных. Перегородки</summary>
		[Property(Text = "Перегородка", Category = "1. Секция прямая", ReadOnly = true)]
		[PropertyOrder(101)]
		public DbCableCanalPartition DbPartition { get; set; }

		/// <summary>База данных. Плоский угол</summary>
		[PropertyOrder(102)]
		[Property(Text = "Плоский угол", Category = "2. Соединительные элементы", ReadOnly = true)]
		public DbScsCableFitting DbBend { get; set; }

		/// <summary>База данных. Внутренний угол</summary>
		[PropertyOrder(103)]
		[Property(Text = "Внутренний угол", Category = "2. Соединительные элементы", ReadOnly = true)]
		public DbScsCableFitting DbInsideAngle { get; set; }

		/// <summary>База данных. Внешний угол</summary>
		[PropertyOrder(104)]
		[Property(Text = "Внешний угол", Category = "2. Соединительные элементы", ReadOnly = true)]
		public DbScsCableFitting DbOutsideAngle { get; set; }

		/// <summary>База данных. Заглушка</summary>
		[Property(Text = "Заглушка", Category = "2. Соединительные элементы", ReadOnly = true)]
		[PropertyOrder(105)]
		public DbScsCableFitting DbCork { get; set; }

		/// <summary>База данных. Соед. на стык</summary>
		[Property(Text = "Соединение на стык", Category = "2. Соединительные элементы", ReadOnly = true)]
		[PropertyOrder(105)]
		public DbScsCableFitting DbJoint { get; set; }

		/// <summary>База данных. Тройник</summary>
		[PropertyOrder(106)]
		[Property(Text = "Тройники", Category = "2. Соединительные элементы", ReadOnly = true)]
		public List<DbScsCableFitting> DbTriples { get { return _dbTriples; } }

		/// <summary>
		/// Created with the object, so DbTriples is never null. It has no setter, so callers change
		/// the tee pieces by editing this list in place.
		/// </summary>
		private List<DbScsCableFitting> _dbTriples = new List<DbScsCableFitting>();
	}
}
