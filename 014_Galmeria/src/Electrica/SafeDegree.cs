/*
 * Describes one protection-degree record: a degree text used as the main field, a multiline
 * description, a protected/unprotected flag with an integer view of it, and a database id. The
 * DataType attribute lists only the WireSystems application for this type, and ToString returns
 * the degree text, so the record is shown by its degree.
 */
using Galmeria.CAE;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Wpf.PropertyGrid.Editors;
using System;


namespace Galmeria.Electrica
{
	[Serializable]
	[DataType(Name = "SafeDegree", Text = "Степени защиты",
		Category = "Параметры исполнения",
	Application = new[] { ApplicationTypeEnum.WireSystems })]
	public class SafeDegree : Data.INotSpecExtraEquipment, Data.IDbIdProvider
	{
		#region private members
		private string _degree = "";
		private string _dbDescription = "";
		private ElCoveredEnum _covered;
		#endregion
		#region public property
		[Data.DataFieldPrimitive(Text = "Степень защиты", Name = "Degree", Main = true)]
		[PropertyOrder(100)]
		[PropertyAttribute(Text = "Степень защиты", Category = "Параметры БД", ReadOnly = true)]
		public string Degree
		{
			get { return _degree; }
			set { _degree = value; }
		}
		[Galmeria.Reflection.PropertyOrder(101)]
		[Galmeria.Data.DataFieldPrimitive(Text = "Описание", Name = "Description",
		EditorType = typeof(MultilineEditor), MaxLength = 4096)]
		public string DbDescription
		{
			get { return _dbDescription; }
			set { _dbDescription = value; }
		}
		[PropertyAttribute(Text = "Защ. IP для УГО", Category = "Параметры БД", ReadOnly = true,
		  Description = "Флаг <Защищенный/Не защищенный> для УГО.\n (Диапазон IP20-23 или IP44-55 для фильтра УГО)")]
		[PropertyOrder(102)]
		[Data.DataFieldPrimitive(Text = "Защ. IP для УГО", 
			DefaultValue = ElCoveredEnum.NOT_COVERED, 
			Description = "Флаг <Защищенный/Не защищенный> для УГО.\n (Диапазон IP20-23 или IP44-55 для фильтра УГО)", 
		  AllowFilter = true)]
		public ElCoveredEnum Covered
		{
			get { return _covered; }
			set { _covered = value; }
		}
		// Integer view of Covered: the getter casts the enum to int and the setter casts back
		// through Covered, with no check that the number is a defined enum member.
		public int CoveredDbEnum
		{
			get { return (int)Covered; }
			set { Covered = (ElCoveredEnum)value; }
		}

		#endregion

		// Returns the degree text, which starts as an empty string for a new record.
		public override string ToString()
		{
			return Degree;
		}
		#region Implementation of IDbIdProvider

		public Int32 DbId
		{
			get;
			set;
		}

		#endregion
	}
}
