/*
 * A tree node that holds the data of one assembly in the model. Its children are kept in a
 * DataTypeCollection, and its parent is read as the data model. Setting Name, Text, Category or
 * Description also copies the value onto the EnumsItem, so the enums container is labelled like
 * its assembly. AssemblyName and Assembly return null here but are virtual, so derived classes can
 * supply them. CreateSource wraps this node in a new DataSource on each call.
 */
using System.Drawing;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Tree;
using Galmeria.Platform;

namespace Galmeria.Data
{
	/// <summary>
	/// Описывает данные, связанные с определенной сборкой
	/// </summary>
	class DataAssembly : ItemComposite, IDataAssembly
	{
		#region Fields

		private bool _visible = true;

		#endregion

		#region Constructors

		public DataAssembly()
		{
			Image = Images.I11824;
			IsCategorized = true;
		}

		/// <summary>
		/// The DataTypes casts succeed only because this factory supplies a DataTypeCollection.
		/// </summary>
		protected override IItemCollection<IItem> CreateItemCollection()
		{
			return new DataTypeCollection(this);
		}

		#endregion

		#region Properties
		/// <summary>
		/// Модель данных, в которой находится сборка
		/// </summary>
		public DataModel DataModel
		{
			// Null when the parent is not a DataModel.
			get { return this.Parent as DataModel; }
		}
		IDataModel IDataAssembly.DataModel
		{
			get { return this.Parent as IDataModel; }
		}

		/// <summary>
		/// Типы данных, содержащиеся в сборке
		/// </summary>
		public DataTypeCollection DataTypes
		{
			get { return this.Children as DataTypeCollection; }
		}
		IDataTypeCollection IDataAssembly.DataTypes
		{
			get { return this.Children as IDataTypeCollection; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Создает соответствующий источник данных
		/// </summary>

		IDataSource IDataAssembly.CreateSource()
		{
			return new DataSource(this);
		}
		public DataSource CreateSource()
		{
			return new DataSource(this);
		}
		#endregion

		#region IDataAssembly Members

		public virtual string AssemblyName
		{
			get { return null; }
		}
		public virtual Assembly Assembly
		{
			get { return null; }
		}

		#endregion

		#region IDataItemAssembly Items

		public bool Visible
		{
			get
			{
				return _visible;
			}
			set
			{
				_visible = value;
			}
		}

		#endregion
		[Property(Text = "Имя")]
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
				Enums.Name = value;
			}
		}
		[Property(Text = "Наименование")]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				base.Text = value;
				Enums.Text = value;
			}
		}
		[Property(Text = "Категория")]
		public override string Category
		{
			get
			{
				return base.Category;
			}
			set
			{
				base.Category = value;
				Enums.Category = value;
			}
		}
		[Property(Text = "Описание")]
		public override string Description
		{
			get
			{
				return base.Description;
			}
			set
			{
				base.Description = value;
				Enums.Description = value;
			}
		}

		/// <summary>
		/// If Enums is replaced through its setter, the new item holds only values set after that,
		/// not the labels copied earlier.
		/// </summary>
		private EnumsItem _enums = new EnumsItem();
		public EnumsItem Enums
		{
			get { return _enums; }
			set { _enums = value; }
		}

	}
}
