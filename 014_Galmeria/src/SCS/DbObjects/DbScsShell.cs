/*
 * Holds the database record for a mounting enclosure: name, series, descriptions, code,
 * manufacturer, mass, image and dimensions in millimetres. Each value is a persisted field
 * declared through DataFieldPrimitive attributes and grouped into property-grid categories. The
 * series also serves as the object's Category. The class supplies the property grid's image
 * through an explicit interface implementation. Height, width and depth start at 1000 mm.
 */
using System;
using System.Windows.Media;
using Galmeria.Data;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Wpf.PropertyGrid.Editors;
using Galmeria.CAE;

namespace Galmeria.SCS.DbObjects
{
  public class DbScsShell : DbObject, IPropertyGridImageProvider
  {
    #region IPropertyGridImageProvider
    /// <summary>
    /// Raised through InvokePropertyGridImageChanged, which checks for subscribers before firing.
    /// </summary>
    public event EventHandler PropertyGridImageChanged;

    private void InvokePropertyGridImageChanged()
    {
      if (PropertyGridImageChanged != null)
        PropertyGridImageChanged(this, EventArgs.Empty);
    }

    #endregion

    private string _Name = "";
    private string _dbSeries = "";
    private string _Description = "";
    private string _dbSpecDescription = "";
    private string _dbDocument = "";
    private string _Code = "";
    private string _Manufacturer = "";
    private string _Mass = "";
    private double _height = 1000;
    private double _width = 1000;
    private double _depth = 1000;

    [PropertyOrder(100)]
    [DataFieldPrimitive(Name = "Name", Text = "Наименование (Тип)", Main = true, Category = "1. Общие параметры")]
    public override string DbName
    {
      get { return _Name; }
      set { _Name = value; }
    }

    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = "Серия", Name = "Series", Category = "1. Общие параметры")]
    public string DbSeries
    {
      get { return _dbSeries; }

      set
      {
        // Unlike the other setters, the series goes through SetCategoryChangedValue, because
        // Category returns DbSeries.
        SetCategoryChangedValue(ref _dbSeries, value);
      }
    }

    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = "Описание", Name = "Description", EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = "1. Общие параметры")]
    public string DbDescription
    {
      get { return _Description; }
      set { _Description = value; }
    }

    [PropertyOrder(103)]
    [DataFieldPrimitive(Text = "Описание в спецификации", Name = "SpecDescription", Category = "1. Общие параметры")]
    public string DbSpecDescription
    {
      get { return _dbSpecDescription; }
      set { _dbSpecDescription = value; }
    }

    [SpecField(Text = "DbSpecDescription Or DbDescription Or DbName [Empty]", Category = "1. Общие параметры")]
    public string DbSpecDescriptionOrDbDescriptionOrDbName
    {
      // Returns the specification description when it is non-empty, otherwise the description,
      // otherwise the name, which may itself be empty.
      get
      {
        if (!string.IsNullOrEmpty(DbSpecDescription))
          return DbSpecDescription;

        if (!string.IsNullOrEmpty(DbDescription))
          return DbDescription;

        return DbName;
      }
    }

    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = "Нормативный документ", Name = "DbDocument", Category = "1. Общие параметры")]
    public string DbDocument
    {
      get { return _dbDocument; }
      set { _dbDocument = value; }
    }

    [PropertyOrder(106)]
    [DataFieldPrimitive(Text = "Код оборудования, изделия, материала", Category = "1. Общие параметры")]
    public string Code
    {
      get { return _Code; }
      set
      {
        _Code = value;
      }
    }

    [PropertyOrder(107)]
    [DataFieldPrimitive(Text = "Производитель", Category = "1. Общие параметры")]
    public string Manufacturer
    {
      get { return _Manufacturer; }
      set { _Manufacturer = value; }
    }

    [DataOldImageFieldName("DbImage")]
    [PropertyOrder(120)]
    [DataFieldParent(Text = "Изображение", Category = "1. Общие параметры")]
    public virtual DbImages DbImageRef { get; set; }

    [DataFieldPrimitive(Text = "Масса", Category = "2. Технические данные")]
    [PropertyOrder(280)]
    public string Mass
    {
      get { return _Mass; }
      set { _Mass = value; }
    }

    [DataFieldPrimitive(Text = "Высота, мм", Category = "3. Габариты")]
    [PropertyOrder(300)]
    public double DbHeight
    {
      get { return _height; }
      set
      {
        _height = value;
      }
    }

    [DataFieldPrimitive(Text = "Ширина, мм", Category = "3. Габариты")]
    [PropertyOrder(301)]
    public double DbWidth
    {
      get { return _width; }

      set
      {
        _width = value;
      }
    }

    [PropertyOrder(302)]
    [DataFieldPrimitive(Text = "Глубина, мм", Category = "3. Габариты")]
    public double DbDepth
    {
      get { return _depth; }

      set
      {
        _depth = value;
      }
    }

    public override string Category
    {
      get { return DbSeries; }
    }

    #region IPropertyGridImageProvider Members

    ImageSource IPropertyGridImageProvider.PropertyGridImage
    {
      get
      {
        // With no linked image record the grid receives no image; the image path is always null.
        if (DbImageRef == null)
          return null;

        return DbImageRef.Image;
      }
    }

    string IPropertyGridImageProvider.PropertyGridImagePath
    {
      get
      {
        return null;
      }
    }
    #endregion
  }
}
