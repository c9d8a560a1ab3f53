/*
 * Describes a catalogue device record stored through DbObject. DataFieldPrimitive attributes map
 * its text fields to data columns and property-grid categories. Its grouping Category is derived
 * from Sort, and a linked image record is offered to the property grid. Changes to Sort are
 * bracketed by OnCategoryChanging and OnCategoryChanged. Specification output prefers DbName and
 * falls back to ShortName.
 */
using System;
using Galmeria.Data;
using System.ComponentModel;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Wpf.PropertyGrid;
using System.Windows.Media;
namespace Galmeria.Acad
{
    [DbConverter(typeof(DbNameConverter))]
    public class DbAcadDevice : DbObject, IPropertyGridImageProvider
    {
		public DbAcadDevice()
		{
            // ShortName starts empty rather than null, matching the other string fields, which are
            // initialised to empty.
            ShortName = "";
		}

        [PropertyOrder(110)]
        [DataFieldPrimitive(Text = "Наименование", Category = "1. Общие параметры", Main = true)]

        public string ShortName { get; set; }     

        string _Sort;
        
        [PropertyOrder(120)]
        [DataFieldPrimitive(Text = "Серия", Category = "1. Общие параметры")] 
        public virtual string Sort
		{
			get {return _Sort;}
			set
			{
				// Assigning the same value returns early, so no category notifications are raised.
				if (_Sort == value) return;
                // Changing is raised while the field still holds the old value, and Changed after
                // it is replaced. Because Category reads Sort, the first call still sees the old
                // category and the second sees the new one.
                OnCategoryChanging();
				_Sort = value;
                OnCategoryChanged();
			}
		}

        public override string Category
        {
            get
            {
                // A null series maps to an empty category, so Category never returns null.
                if (Sort != null)
                    return Sort;

                return "";
            }
        }


        [DataFieldPrimitive(Text = "Описание", Category = "1. Общие параметры", MaxLength = 4096, EditorType = typeof(MultilineEditor))]
        [PropertyOrder(130)]        
        [Editor(typeof(MultilineEditor), typeof(System.Windows.FrameworkElement))]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }


        [Editor(typeof(MultilineEditor), typeof(System.Windows.FrameworkElement))]
        [DataFieldPrimitive(Name= "Name", Text = "Описание в спецификации", Category = "1. Общие параметры", MaxLength = 4096, EditorType = typeof(MultilineEditor))]
        [PropertyOrder(140)]
        public override string DbName
        {
            // The attribute maps this property to the column named Name, although the grid shows
            // it as the specification description. It is backed by _Name, which starts empty.
            get { return _Name; }
            set { _Name = value; }
        }


        [CAE.SpecField( Text = "Описание в спецификации или короткое имя")]
        public string DbSpecDescriptionOrDbName
        {
            get
            {
                // Null or empty DbName falls back to ShortName. For example, DbName "" with
                // ShortName "Valve" yields "Valve", and a non-empty DbName is returned as it is.
                if (string.IsNullOrEmpty(DbName))
                {
                    return ShortName;
                }
                return DbName;
            }
        }


        string _Standart = "";

        [DataFieldPrimitive(Text = "Нормативный документ", Category = "1. Общие параметры")]
        [PropertyOrder(150)]
        public string Standart
        {
            get { return _Standart; }
            set { _Standart = value; }
        }

        string _Code = "";

        [PropertyOrder(160)]
        [DataFieldPrimitive(Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        string _Mass = "";

        [DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
        [PropertyOrder(290)]
        public string Mass
        {
            get { return _Mass; }
            set { _Mass = value; }
        }

        string _Description = "";

        string _Name = "";

        string _Manufacturer = "";
        [PropertyOrder(170)]
        [DataFieldPrimitive(Text = "Производитель", Category = "1. Общие параметры")]
        public string Manufacturer
        {
            get { return _Manufacturer; }
            set { _Manufacturer = value; }
        }

        [PropertyOrder(180)]
        [DataFieldParent(Text = "Изображение", Category = "1. Общие параметры", MainImage = true)]
        public virtual DbImages DbImageRef
        {
            get;
            set;
        }

        ImageSource IPropertyGridImageProvider.PropertyGridImage
        {
            get
            {
                // Gives null when no image record is linked; otherwise gives the linked record's
                // Image.
                return DbImageRef == null ? null : DbImageRef.Image;
            }
        }

        string IPropertyGridImageProvider.PropertyGridImagePath
        {
            get
            {
                // No path is supplied, so the grid gets the picture only through
                // PropertyGridImage.
                return null;
            }
        }

        public event EventHandler PropertyGridImageChanged;
        private void OnPropertyGridImageChanged()
        {
            // The handler is invoked only when at least one subscriber is attached.
            if (PropertyGridImageChanged != null)
                PropertyGridImageChanged(this, EventArgs.Empty);
        }
    }
}
