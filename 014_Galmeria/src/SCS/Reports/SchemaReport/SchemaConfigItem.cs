/*
 * Abstract base for one named report configuration shown in the tree with a fixed icon. ConfName
 * is persisted and also drives the displayed text. Subclasses supply the defaults through
 * SetDefault.
 */
using System;
using Galmeria.Core;
using Galmeria.Data;
using Galmeria.DataSqlite;
using Galmeria.Model.DataBase;
using Galmeria.ObjectLib.WireCommon;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Dialog;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Reports;
using Galmeria.Studio.Tree;

namespace Galmeria.SCS.Reports.SchemaReport
{
	/// <summary>
	/// Элемент одной конфигурации
	/// </summary>
	public abstract class SchemaConfigItem : ItemComposite
	{	
		/// <summary>
		/// Инициализация по умолчанию
		/// </summary>
		public abstract void SetDefault();

		private string _name;

		/// <summary>
		/// Имя конфигурации
		/// </summary>
		[ColumnInfo(Name = "ConfNamet")]
		[Studio.Reflection.ItemPropertySerializable]
		[Reflection.PropertyOrder(10)]
		[Reflection.Property(Text = "Имя конфигурации", Category = "Основные")]
		public string ConfName
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
				// The name is also passed to the Text setter, while the Text getter below reads
				// ConfName back.
				Text = value;
			}
		}

		public override Enum Image
		{
			get
			{
				return Images.DimensionRecord;
			}
		}

		public override string Text
		{
			get
			{
				return ConfName;
			}
		}
	}
}
