/*
 * Serves as the base for every node of a kit tree: nodes find their data source, data type and
 * owning kit by walking Parent links until the DbKit root answers. The nested serializer writes
 * and reads properties marked with DatabaseSerializableAttribute, storing plain values as element
 * text and database object references as a table name plus id, resolved through the data source on
 * load. Child-collection changes in any node are reported to the kit as structure changes. Copy,
 * remove and deep-copy helpers build on CreateCopy and CopyStructureTo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Reflection;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Forms;
using Galmeria.Studio;
using Galmeria.Reflection;


namespace Galmeria.Data
{
  public abstract class DbKitItem : ItemComposite  
  {
    #region DbKitItemSerializer

    protected class DbKitItemSerializer : ItemSerializer
    {
      public void Load(XmlElement element, DbKitItem item)
      {
        LoadStructure(element, item);
      }
      protected override bool NeedSaveChild(IItem item)
      {
        // Only DbKitItem children are written; other children in the collection are left out of
        // the XML.
        return item is DbKitItem;
      }
      protected override void LoadProperty(object item, XmlElement element, PropertyInfo propertyInfo, ItemPropertySerializableAttribute attribute)
      {
        // Properties without DatabaseSerializableAttribute are left unchanged by loading.
        DatabaseSerializableAttribute databaseSerializableAttribute = attribute as DatabaseSerializableAttribute;
        if (databaseSerializableAttribute == null)
          return;
        DbKitItem dbKitItem = item as DbKitItem;
        if (dbKitItem == null)
          return;
        switch (databaseSerializableAttribute.PropertyType)
        {
          case DbSerializablePropertyType.Primitive:
          case DbSerializablePropertyType.ListObject:
            // Primitive and list values come from the element text, converted to the property's
            // declared type.
            object val = element.InnerText;
            if (val != null)
              val = Studio.Utils.Converter.ToObject(val.ToString(), propertyInfo.PropertyType);
            propertyInfo.SetValue(item, val, null);    
            break;
          case DbSerializablePropertyType.DbObject:
            // References are stored as TableName and Id attributes; if either is missing, the
            // source or table is not found, or no object has that id, the property keeps its
            // value. TableName T with Id 42 loads DataTypedSources["T"].GetDataObject(42).
            XmlAttribute xmlAttribute = element.Attributes["TableName"];
            if (xmlAttribute == null)
              break;
            string tableName = xmlAttribute.Value;
            xmlAttribute = element.Attributes["Id"];
            if (xmlAttribute == null)
              break;
            int valueId = Studio.Utils.Converter.ToInt(xmlAttribute.Value);
            // DataSource resolves through the Parent chain to the kit, so the item must already
            // sit under a kit that has a data source.
            IDataSource dataSource = dbKitItem.DataSource;
            if (dataSource == null)
              break;
            IDataTypedSource dataTypedSource = dataSource.DataTypedSources[tableName];
            if (dataTypedSource == null)
              break;
            // A table whose type cannot be assigned to the property is recorded in LoadFieldErrors
            // instead of being set.
            if (!propertyInfo.PropertyType.IsAssignableFrom(dataTypedSource.DataType.Type))
            {
              dbKitItem.AddLoadFieldError(new DbKitDbObjectRefFieldError { Property = propertyInfo, TableName = tableName, Id = valueId });
              break;
            }
            IDataObject dataObject = dataTypedSource.GetDataObject(valueId);
            if (dataObject == null)
              break;
            // An obsolete property is never assigned; a resolvable reference for it is recorded as
            // a field error.
            if (attribute.Obsolete)
            {
              dbKitItem.AddLoadFieldError(new DbKitDbObjectRefFieldError { Property = propertyInfo, TableName = tableName, Id = valueId });
              break;
            }
            propertyInfo.SetValue(item, dataObject.Object, null);
            break;
          default:
            {
              // Any other property type is an error for both load and save.
              throw new Exception("DatabaseSerializableAttribute: Unknown  property type.");
            }
        }
      }
      
      protected override void SaveProperty(object item, XmlWriter writer, PropertyInfo prop)
      {
        // Only the first attribute counts; obsolete and NotSerialize properties are skipped and
        // absent from the XML.
        DatabaseSerializableAttribute[] atrs = ReflectionHelper.GetDatabaseSerializableAttribute(prop);
        if (atrs.Length == 0)
          return;
        DatabaseSerializableAttribute attribute = atrs[0];
        if (attribute == null)
          return;
        if (attribute.Obsolete)
          return;
        DbKitItem dbKitItem = item as DbKitItem;
        if (dbKitItem == null)
          return;
        if (attribute.NotSerialize)
          return;
        switch (attribute.PropertyType)
        {
          case DbSerializablePropertyType.Primitive:
          case DbSerializablePropertyType.ListObject:
            object val = prop.GetValue(item, null);
            // Null values write no element, so loading leaves such a property at what the instance
            // already holds.
            if (val != null)
              writer.WriteElementString(prop.Name, val.ToString());
            break;
          case DbSerializablePropertyType.DbObject:
            // A referenced object must implement IDbIdProvider, otherwise nothing is written. A
            // property Part holding an object with DbId 42 whose type is registered as T becomes a
            // Part element with TableName T and Id 42, which LoadProperty reads back.
            IDbIdProvider idProvider = prop.GetValue(item, null) as IDbIdProvider;
            if (idProvider != null)
            {
              IDataSource dataSource = dbKitItem.DataSource;
              if (dataSource == null)
                return;
              IDataType dataType = dataSource.DataAssembly.DataTypes[idProvider.GetType()];
              if (dataType == null)
                return;
              writer.WriteStartElement(prop.Name);
              writer.WriteAttributeString("TableName", dataType.Name);
              writer.WriteAttributeString("Id", idProvider.DbId.ToString());
              writer.WriteEndElement();
            }
            break;
          default:
            {
              throw new Exception("DatabaseSerializableAttribute: Unknown  property type.");
            }
        }
      }
      protected override void LoadChildren(XmlElement root, IItemComposite composite)
      {
        DbKitItem dbKitItem = composite as DbKitItem;
        // Subclasses returning false from NeedLoadChildren keep their children out of loading.
        if (dbKitItem != null && !dbKitItem.NeedLoadChildren)
          return;
        base.LoadChildren(root, composite);
      }
    }

    #endregion


    /// <summary>
    /// Each item owns its serializer; DbKit uses it to read and write Structure.
    /// </summary>
    protected DbKitItemSerializer _serilizer = new DbKitItemSerializer();

    protected DbKitItem()
    {
      _dataModel = AddIn.DataModel as DataModel;
      // Every node watches its own Children so changes at any depth reach the kit.
      Children.CollectionChanged += ChildrenCollectionChanged;
    }
    #region virtual properties

    public virtual bool AllowExpand
    {
      get { return true; }
    }

    public virtual IDataSource DataSource
    {
      // Delegates to the parent; only DbKit stores a value, so get and set both land on the root.
      get { return (Parent as DbKitItem).DataSource; }
      set
      {
        (Parent as DbKitItem).DataSource = value;
      }
    }
    #endregion

    #region Virtual fuctions
    protected virtual Type GetDataType()
    {
      // Null for a detached item; otherwise the walk ends at the kit's runtime type.
      if (Parent == null)
        return null;
      return (Parent as DbKitItem).GetDataType();
    }

    
    protected virtual void AddCopyMenuItem(bool isReadOnly, List<ContextMenuCommandItem> menuItems, string itemText, Enum itemImage)
    {
      // No copy entry for a root item or read-only use; the command runs CopyMenuItemClick.
      if (Parent == null)
        return;
      if (isReadOnly)
        return;
      ContextMenuCommandItem item = new ContextMenuCommandItem(itemText);
      item.Image = itemImage;
      item.ClickDelegate = CopyMenuItemClick;
      menuItems.Add(item);
    
    }

    protected void AddRemoveMenuItem(bool isReadOnly, List<ContextMenuCommandItem> items, string menuITemText)
    {
      if (isReadOnly)
        return;
      ContextMenuCommandItem item = new ContextMenuCommandItem(menuITemText);
      item.Image = Platform.Images.Black;
      item.ClickDelegate = RemoveClick;
      items.Add(item);
    }

    protected virtual void RemoveClick(MenuItemClickEventArgs eventArgs)
    {
      // Removing from the parent's Children raises the parent's Remove notification, which reports
      // a structure change to the kit.
      if (Parent == null)
        return;
      if (Parent.Children.Contains(this))
        Parent.Children.Remove(this);
    }

    protected void AddCopyMenuItem(bool isReadOnly, List<ContextMenuCommandItem> items, string itemText)
    {
      AddCopyMenuItem(isReadOnly, items, itemText, Platform.Images.VssInfoAccent1);
    }

    protected virtual void CopyMenuItemClick(MenuItemClickEventArgs eventArgs)
    {

      DbKitItem parentDbKitItem = Parent as DbKitItem;

      // Nothing happens if the parent is not a DbKitItem; otherwise the copy goes to the end of
      // the parent's Children.
      if (parentDbKitItem == null)
        return;

      DbKitItem newItem = CreateCopy();
      
      if (newItem == null)
        return;
      parentDbKitItem.Children.Add(newItem);

    }

    public void CopyStructureTo(DbKitItem destItem)
    {
      Type itemType = GetType();
      // Runtime types must match exactly; a subclass or base instance is rejected.
      if (destItem.GetType() != itemType)
        throw new Exception("Type mismatch");

      // Destination children are discarded first so the result mirrors only this item's subtree.
      destItem.Children.Clear();

      // Every public property marked with DatabaseSerializableAttribute is assigned directly,
      // including obsolete and NotSerialize ones that saving skips; reference-type values end up
      // shared, not duplicated.
      PropertyInfo[] properties = itemType.GetProperties();
      for (int i = 0; i < properties.Length; i++)
      {
        DatabaseSerializableAttribute[] attrs = ReflectionHelper.GetDatabaseSerializableAttribute(properties[i]);
        if (attrs.Length > 0)
        {
          object val = properties[i].GetValue(this, null);
          properties[i].SetValue(destItem, val, null);
        }
      }
      DbKitItem dbKitItem;
      DbKitItem newDbKitItem;
      // Children are deep-copied recursively through CreateCopy; children that are not DbKitItem
      // are not carried over.
      foreach (IItem item in Children)
      {
        dbKitItem = item as DbKitItem;
        if (dbKitItem != null)
        {
          newDbKitItem = dbKitItem.CreateCopy();
          destItem.Children.Add(newDbKitItem);
        }
      }
    }
    public DbKitItem CreateCopy()
    {
      Type itemType = GetType();
      // Needs a public parameterless constructor; the copy stays detached until the caller adds it
      // to a parent.
      DbKitItem newDbKitItem = Activator.CreateInstance(itemType) as DbKitItem;

      if (newDbKitItem == null)
        return null;

      CopyStructureTo(newDbKitItem);
      return newDbKitItem;

    }

    public virtual DbKit Kit
    {
      get
      {
        // Walks up until DbKit returns itself; null when detached or an ancestor is not a
        // DbKitItem.
        if (Parent == null)
          return null;
        DbKitItem dbKitItem = Parent as DbKitItem;
        if (dbKitItem == null)
          return null;
        return dbKitItem.Kit;
      }
    }

    #endregion

    private void ChildrenCollectionChanged(object sender, ItemCollectionChangeEventArgs e)
    {
      // Detached items report nothing, so a subtree built before attaching raises events only when
      // it is inserted.
      if (Kit == null)
        return; 
      // Insert, Remove, Clear and Move raise StructureChanged on the kit unless it is loading;
      // other actions do not.
      switch (e.Action)
      {
        case ItemCollectionChangeAction.Insert:
        case ItemCollectionChangeAction.Remove:
        case ItemCollectionChangeAction.Clear:
        case ItemCollectionChangeAction.Move:
          Kit.OnStructureChanged();
          break;
      }
    }

    /// <summary>
    /// Stays null until the first error, so callers must check LoadFieldErrors for null before
    /// iterating.
    /// </summary>
    private List<DbKitFieldError> _loadFieldErrors = null;

    public List<DbKitFieldError> LoadFieldErrors
    {
      get { return _loadFieldErrors; }
    }

    public void AddLoadFieldError(DbKitFieldError error)
    {
      if (_loadFieldErrors == null)
        _loadFieldErrors = new List<DbKitFieldError>();
       _loadFieldErrors.Add(error);
    }

    protected internal virtual bool NeedLoadChildren
    {
      // Returning false in a subclass makes the serializer skip this item's children.
      get { return true;  }
    }

    public bool CanMove
    {
      get
      {
        return true;
      }
    }

    private DataModel _dataModel = null;

    protected void SetCategoryChangedValue<T>(ref T valRef, T newValue)
    {
      CategoryUtils.SetCategoryChangedValue(ref valRef, newValue, this);
    }

  }
}
