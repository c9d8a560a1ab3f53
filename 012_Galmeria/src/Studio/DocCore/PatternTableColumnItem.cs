/*
 * Represents one field of a document pattern, with three masks and a target document column. The
 * field mask holds <name> references to schema or category fields. The output mask holds <column>
 * and [counter] references, and the coefficient mask is an arithmetic tail applied to the summed
 * value. Each setter reparses its mask, caches the parsed parts with their resolved targets in
 * Tag, and updates its own validity flag. SetIsPatternValid then combines all four flags into
 * IsPatternValid. While the pattern is loading, these checks do nothing, and DoChecking runs them
 * all later. The Select methods open a mask editor whose roots depend on the group: its schema
 * table, its columns, its counters, or the columns shared by its sub-groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Galmeria.Design;
using Galmeria.Platform;
using Galmeria.Reflection;
using Galmeria.Studio.Expressions;
using Galmeria.Studio.Reflection;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.DocCore
{
  [ItemSerializable]
  public class PatternTableColumnItem : PatternItem, IMaskField
  {
    /// <summary>
    /// Symbol name that stands for the summed value inside the coefficient expression.
    /// </summary>
    public const string ResultValueName = "PatternTableColumnItemResultValue";

    /// <summary>
    /// Document column choice that means the field is not written out; the column check accepts it
    /// without any lookup.
    /// </summary>
    public const string NonColumnName = "Не выводить";

    public PatternTableColumnItem()
    {
      Image = Images.Column;
      Text = "Поле";
      RoundType = RoundEnum.NotRound;
      // The flags start as true, so a new field counts as valid until a check fails.
      IsDocOutputMaskValid = true;
      IsMaskValid = true;
      IsMaskCoefValid = true;
      IsDocumentColumnValid = true;
    }

    /// <summary>
    /// Имя колонки
    /// </summary>
    [Property(Category = "1. Свойства поля", Text = "Имя")]
    [PropertyOrder(1)]
    [ItemPropertySerializable]
    public override string Text
    {
      get { return base.Text; }
      set { base.Text = value; }
    }

    /// <summary>
    /// Тип группировки колонки
    /// </summary>
    [ItemPropertySerializable]
    [Property(Category = "1. Свойства поля", Text = "Тип объединения")]
    [PropertyOrder(2)]
    public PatternGroupColumnType ColumnType
    {
      get { return _columnType; }
      set { _columnType = value;
      }
    }

    [ItemPropertySerializable]
    [DynamicPropertyFilter("ColumnType", "1", "ADD")]
    [PropertyOrder(3)]
    [Property(Text = "Тип суммируемых значений", Category = "1. Свойства поля")]
    public PatternGroupAddColumnType AddColumnType { get; set; }

    /// <summary>
    /// Колонка документа, куда выводится поле
    /// </summary>
    [ItemPropertySerializable]
    [PropertyOrder(1)]
    [Property(Text = "Колонка документа", TypeConverter = typeof(ValueListConverter<string>), Category = "2. Вывод в документ")]
    public string DocumentColumn
    {
      get { return _documentColumn; }
      set
      {
        // Assigning the same value again returns here, so the check is not rerun.
        if (_documentColumn == value)
          return;
        _documentColumn = value;
        CheckDocumentColumn();
      }
    }

    /// <summary>
    /// An empty value is invalid and the no-output choice is valid. Any other value must match a
    /// column of the pattern's document. Every path ends by recomputing the combined flag.
    /// </summary>
    private void CheckDocumentColumn()
    {
      // Also returns early when the item is not yet under a DocPattern, because IsLoading reports
      // true in that case.
      if (IsLoading)
        return;
      IsDocumentColumnValid = true;
      if (string.IsNullOrEmpty(_documentColumn))
      {
        IsDocumentColumnValid = false;
        SetIsPatternValid();
        return;
      }
      if (_documentColumn == NonColumnName)
      {
        SetIsPatternValid();
        return;
      }
      DocPattern pattern = MainParent as DocPattern;
      PatternDocumentColumnItem column = pattern.Document.GetColumn(_documentColumn);
      if (column == null)
      {
        IsDocumentColumnValid = false;
      }
      SetIsPatternValid();
    }

    [Property(Category = "2. Вывод в документ", Text = "Корректный ввод:", ReadOnly = true)]
    [PropertyOrder(2)]
    public bool IsDocumentColumnValid { get; set; }

    /// <summary>
    /// Choices for the document column picker: the no-output entry first, then the text of each
    /// document column in child order.
    /// </summary>
    public List<string> DocumentColumnValues
    {
      get
      {
        List<string> columns = new List<string>();
        columns.Add(NonColumnName);
        DocPattern pattern = MainParent as DocPattern;
        foreach (IItem item in pattern.Document.Children)
        {
          PatternDocumentColumnItem column = item as PatternDocumentColumnItem;
          if (column != null)
            columns.Add(column.Text);
        }
        return columns;
      }
    }

    // Маска вывода в документ
    [PropertyOrder(3)]
    [Property(Category = "2. Вывод в документ", Text = "Маска вывода в документ", EditorType = typeof(SelectObjectEditor))]
    [ItemPropertySerializable]
    public string DocumentOutputMask
    {
      get { return _documentOutputMask; }
      set
      {
        _documentOutputMask = value;
        // Unlike DocumentColumn, this setter has no equality check, so every assignment reparses
        // the mask.
        ParseDocOutputMask();
      }
    }

    [Property(Category = "2. Вывод в документ", Text = "Корректный ввод:", ReadOnly = true)]
    [PropertyOrder(4)]
    public bool IsDocOutputMaskValid { get; set; }

    /// <summary>
    /// Opens the editor on the current output mask with the parent as its root. When the pattern
    /// has counters, it adds a folder holding each counter's view. The mask the editor holds after
    /// ShowEditor returns is what gets returned.
    /// </summary>
    public string SelectDocumentOutputMask()
    {
      using (IDocPatternMaskEditor editor = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
      {
        editor.Mask = DocumentOutputMask;
        IItemComposite root = Parent;
        editor.SetRoot(root);
        List<PatternCounterItem> counters = GetCounters();
        if (counters.Count != 0)
        {
          ItemComposite countersItem = new ItemComposite();
          countersItem.Text = "Счетчики";
          countersItem.Image = Images.CountersFolder;
          foreach (PatternCounterItem counter in counters)
          {
            // The cached CounterItem supplies both pickable fields, [Name] and [Name+].
            countersItem.Children.Add(counter.Counter);
          }
          editor.AddRoot(countersItem);
        }
        editor.Filter = delegate(IItem item)
                          {
                            // The parent is tested first because it may itself be a
                            // PatternGroupItem, which the next test would hide.
                            if (item == Parent)
                              return true;
                            if (item is PatternGroupItem)
                              return false;
                            if (item is DocPattern)
                              return false;
                            return true;
                          };
        editor.ShowEditor();
        return editor.Mask;
      }
    }

    private List<PatternCounterItem> GetCounters()
    {
      return (Parent as PatternItem).GetCounters();
    }

    /// <summary>
    /// Runs the column pass and then the counter pass; either one can clear the flag, and nothing
    /// sets it back to true until the next parse.
    /// </summary>
    private void ParseDocOutputMask()
    {
      if (IsLoading)
        return;
      IsDocOutputMaskValid = true;
      ParseDocumentMaskFields();
      ParseDocumentMaskCounterFields();
      SetIsPatternValid();
    }

    private void ParseDocumentMaskCounterFields()
    {
      // Counter references use square brackets, and each value part is looked up by name among the
      // group's counters.
      _documentOutputMaskCounterParts = MaskPart.ParseMask(DocumentOutputMask, "[", "]");
      PatternGroupItem groupItem = Parent as PatternGroupItem; 
      foreach (MaskPart maskPart in _documentOutputMaskCounterParts)
      {
        if (maskPart.IsValue)
        {
          PatternCounterItem.CounterItem.CounterValueItem counter = groupItem.GetCounter(maskPart.Part);
          if (counter == null)
            IsDocOutputMaskValid = false;
          // The tag is written even when it is null, and PutTogetherDocumentOutputMaskFromParts
          // uses a null tag to copy a part's text as it is.
          maskPart.Tag = counter;  
        }
      }
    }

    /// <summary>
    /// Rebuilds the output mask from the cached counter parts, writing each part that resolved to a
    /// counter with that counter's current bracketed name. The backing field is set directly so
    /// that no reparse runs, and the cached parts stay tagged with the same counter items.
    /// </summary>
    public void PutTogetherDocumentOutputMaskFromParts()
    {
      string docOutputMask = string.Empty;
      foreach (MaskPart part in DocumentOutputMaskCounterParts)
      {
        PatternCounterItem.CounterItem.CounterValueItem counter = part.Tag as PatternCounterItem.CounterItem.CounterValueItem;
        if (counter == null)
        {
          docOutputMask += part.Part;
          continue;
        }
        docOutputMask += counter.Prefix + counter.Name + counter.Suffix;
      }  
      _documentOutputMask = docOutputMask;
    }

    private void ParseDocumentMaskFields()
    {
      // Column references use angle brackets and must name a column of the group; the first name
      // that does not match stops the scan.
      _documentOutputMaskParts = MaskPart.ParseMask(DocumentOutputMask, "<", ">");
      PatternGroupItem groupItem = Parent as PatternGroupItem; 
      foreach (MaskPart maskPart in _documentOutputMaskParts)
      {
        if (maskPart.IsValue)
        {
          PatternTableColumnItem column = groupItem.GetColumn(maskPart.Part);
          if (column == null)
          {
            IsDocOutputMaskValid = false;
            break;
          }
        }
      }
    }

    public List<MaskPart> DocumentOutputMaskParts
    {
      get { return _documentOutputMaskParts; }
    }

    public List<MaskPart> DocumentOutputMaskCounterParts
    {
      get { return _documentOutputMaskCounterParts; }
    }

    // Маска поля
    [ItemPropertySerializable]
    [Property(Category = "3. Маска", Text = "Маска", EditorType = typeof(SelectObjectEditor))]
    [PropertyOrder(1)]
    public string Mask
    {
      get { return _mask; }
      set
      {
        _mask = value;
        ParseFieldMask();
      }
    }

    [PropertyOrder(2)]
    [Property(Category = "3. Маска", Text = "Корректный ввод:", ReadOnly = true)]
    public bool IsMaskValid { get; set; }

    /// <summary>
    /// With a table, the editor is rooted at the group's schema table, and the current mask is
    /// returned when the group has none. Without a table, only category grouping opens an editor,
    /// rooted at the columns shared by all sub-groups. If category grouping is off, an empty string
    /// is returned. If no column is shared, the current mask is returned.
    /// </summary>
    public string SelectMask()
    {
      PatternGroupItem groupItem = Parent as PatternGroupItem;
      using (IDocPatternMaskEditor editor = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
      {
        editor.Mask = Mask;
        IItemComposite root = null;
        PatternTableItem table = groupItem.GetTableItem();
        if (table != null)
        {
          root = groupItem.SchemaTable;
          if (root == null)
            return Mask;
          editor.SetRoot(root);
        }
        else
        {
          if (!groupItem.DoCategoryGrouping)
            return string.Empty;
          List<PatternTableColumnItem> columnsIntersection = GetColumnsIntersection();
          if (columnsIntersection.Count == 0)
            return Mask;
          foreach (PatternTableColumnItem columnsIntersectionItem in columnsIntersection)
          {
            editor.AddRoot(columnsIntersectionItem);
          }
        }
        editor.ShowEditor();
        return editor.Mask;
      }
    }
    /// <summary>
    /// Intersects the sub-groups' columns by Text and keeps the items from the first group: groups
    /// with A, B and B, C give [B]. A matching name that appears twice in a later group adds the
    /// item twice.
    /// </summary>
    private List<PatternTableColumnItem> GetColumnsIntersection()
    {
      PatternGroupItem patternGroupItem = Parent as PatternGroupItem;
      if (patternGroupItem == null)
        return new List<PatternTableColumnItem>();
      List<PatternGroupItem> childGroups = patternGroupItem.GetChildren<PatternGroupItem>();
      if (childGroups.Count == 0)
        return new List<PatternTableColumnItem>();
      List<PatternTableColumnItem> resultList = childGroups[0].GetChildren<PatternTableColumnItem>();
      for (int i = 1; i < childGroups.Count; i++)
      {
        // Copied before clearing, because resultList is both the source of this pass and its
        // target.
        List<PatternTableColumnItem> tempList = new List<PatternTableColumnItem>(resultList);
        resultList.Clear();
        List<PatternTableColumnItem> parentList = childGroups[i].GetChildren<PatternTableColumnItem>();
        foreach (PatternTableColumnItem tempItem in tempList)
        {
          foreach (PatternTableColumnItem itemFromGroup in parentList)
          {
            if (itemFromGroup.Text == tempItem.Text)
              resultList.Add(tempItem);
          }
        }
      }

      return resultList;
    }


    /// <summary>
    /// Each &lt;name&gt; part resolves to a field of the group's schema table when the group has a
    /// table. Otherwise it resolves to a category field built from the sub-groups' fields, if they
    /// have that name. A part that does not resolve makes the mask invalid. _maskParts is refilled
    /// in place, so anyone holding MaskParts sees the new parts.
    /// </summary>
    private void ParseFieldMask()
    {
      if (IsLoading)
        return;
      IsMaskValid = true;
      PatternGroupItem groupItem = Parent as PatternGroupItem;
      _maskParts.Clear();
      _maskParts.AddRange(MaskPart.ParseMask(Mask, "<", ">"));
      foreach (MaskPart maskPart in _maskParts)
      {
        if (maskPart.IsValue)
        {
          PatternTableItem table = groupItem.GetTableItem();
          DocSchemaTableField schemaField = null;
          if (table != null)
          {
            if(groupItem.SchemaTable == null)
            {
              IsMaskValid = false;
              // Skips the tag assignment for this part, because there is no table to look the name
              // up in.
              continue;
            }
            schemaField = groupItem.SchemaTable.GetTableField(maskPart.Part);
          }
          else if(groupItem.CheckSubGroupFields(maskPart.Part))
          {
            Dictionary<Type, List<MaskPart>> categoryFields = groupItem.GetSubGroupFields(maskPart.Part);
            schemaField = new DocSchemaCategoryField(categoryFields);
          }
          if(schemaField == null)
            IsMaskValid = false;
          maskPart.Tag = schemaField;
        }
      }
      SetIsPatternValid();
    }

    public List<MaskPart> MaskParts
    {
      get { return _maskParts; }
    }

    // Разделитель
    [ItemPropertySerializable]
    [Property(Category = "4. Форматирование", Text = "Разделитель")]
    [PropertyOrder(5)]
    [DynamicPropertyFilter("ColumnType", "1", "ADD")]
    [DynamicPropertyFilter("AddColumnType", "1", "STRING")]
    public string Splitter { get; set; }

    [ItemPropertySerializable]
    [Property(Category = "4. Форматирование", Text = "Округлять с точностью до", TypeConverter = typeof(ValueListConverter<double>))]
    [PropertyOrder(5)]
    [DynamicPropertyFilter("ColumnType", "1", "ADD"), DynamicPropertyFilter("AddColumnType", "0", "DIGITAL")]
    [DynamicPropertyFilter("RoundType", "0", "1", "2", "Round", "Ceiling", "Floor")]
    public double RoundPrecision
    {
      get
      {
        return _precision;
      }
      set
      {
        _precision = value;
      }
    }

    public List<double> RoundPrecisionValues
    {
      get
      {
        List<double> values = new List<double>();
        // Fixed choices for the precision picker, built as a new list on every read.
        values.AddRange(new [] { 0.001d, 0.01d, 0.1d, 1d, 5d, 10d });
        return values;
      }
    }

    [ItemPropertySerializable]
    [Property(Category = "4. Форматирование", Text = "Округлять до")]
    [PropertyOrder(5)]
    [DynamicPropertyFilter("ColumnType", "1", "ADD"), DynamicPropertyFilter("AddColumnType", "0", "DIGITAL")]
    public RoundEnum RoundType { get; set; }

    // Коэффициент
    [ItemPropertySerializable]
    [Property(Category = "4. Форматирование", Text = "Постсуммарный коэфициент", EditorType = typeof(SelectObjectEditor))]
    [PropertyOrder(6)]
    [DynamicPropertyFilter("ColumnType", "1", "ADD"), DynamicPropertyFilter("AddColumnType", "0", "DIGITAL")]
    public string MaskCoef
    {
      get { return _coef; }
      set
      {
        _coef = value;
        ParseMaskCoef();
      }
    }

    [Property(Category = "4. Форматирование", Text = "Корректный ввод:", ReadOnly = true)]
    [DynamicPropertyFilter("ColumnType", "1", "ADD"), DynamicPropertyFilter("AddColumnType", "0", "DIGITAL")]
    public bool IsMaskCoefValid { get; set; }

    public string SelectMaskCoef()
    {
      using (IDocPatternMaskEditor editor = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
      {
        editor.Mask = MaskCoef;
        PatternGroupItem groupItem = Parent as PatternGroupItem;
        IItemComposite root = groupItem.SchemaTable;
        if (root == null)
          return MaskCoef;
        editor.SetRoot(root);
        editor.ShowEditor();
        return editor.Mask;
      }
    }

    /// <summary>
    /// References resolve only against the schema table. The expression is built afterwards and may
    /// clear the flag even when every reference resolved.
    /// </summary>
    private void ParseMaskCoef()
    {
      if (IsLoading)
        return;
      IsMaskCoefValid = true;
      PatternGroupItem groupItem = Parent as PatternGroupItem;
      _maskCoefParts = MaskPart.ParseMask(MaskCoef, "<", ">");
      foreach (MaskPart part in _maskCoefParts)
      {
        if (part.IsValue)
        {
          if (groupItem.SchemaTable == null)
            IsMaskCoefValid = false;
          else
          {
            DocSchemaTableField field = groupItem.SchemaTable.GetTableField(part.Part);
            if (field == null)
              IsMaskCoefValid = false;
            part.Tag = field;
          }
        }
      }
      CreateExpression();
      SetIsPatternValid();
    }

    public List<MaskPart> MaskCoefParts
    {
      get { return _maskCoefParts; }
    }

    /// <summary>
    /// Builds an expression only for digital ADD columns that have a coefficient. The mask is
    /// prefixed with the result symbol, so a coefficient of *2 becomes
    /// &lt;PatternTableColumnItemResultValue&gt;*2. The result symbol is added as a double next to
    /// the resolved schema fields. The expression is kept only if it has no errors and its result
    /// is double or int; otherwise Expression stays null and the coefficient is marked invalid.
    /// </summary>
    private void CreateExpression()
    {
      Expression = null;
      if (ColumnType != PatternGroupColumnType.ADD)
        return;
      if (AddColumnType != PatternGroupAddColumnType.DIGITAL)
        return;
      if (string.IsNullOrEmpty(MaskCoef))
        return;
      List<SymbolTableObject> symbols = new List<SymbolTableObject>();
      foreach (MaskPart part in MaskCoefParts)
      {
        if (part.IsValue)
        {
          DocSchemaTableField tableField = part.Tag as DocSchemaTableField;
          if (tableField != null)
          {
            SymbolTableObject symbol = new SymbolTableObject(tableField.PathName, tableField.PropertyInfo.PropertyType);
            // Fields with a property type the symbol table cannot handle are left out of the
            // symbol list.
            if (symbol.Type != SymbolTableObjectsType.NotSupported)
              symbols.Add(symbol);
          }
        }
      }
      symbols.Add(new SymbolTableObject(ResultValueName, typeof(double)));
      Expression expression = Expression.Create("<" + ResultValueName + ">" + MaskCoef, symbols, null);
      if ((expression.Errors.Count == 0) && ((expression.ResultType == typeof(double)) || (expression.ResultType == typeof(int))))
      {
        Expression = expression;
        return;
      }
      IsMaskCoefValid = false;      
    }

    public Expression Expression { get; private set; }

    /// <summary>
    /// True only when all four checks pass; each check calls this after setting its own flag.
    /// </summary>
    private void SetIsPatternValid()
    {
      IsPatternValid = IsMaskCoefValid && IsMaskValid && IsDocOutputMaskValid && IsDocumentColumnValid;
    }

    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
      List<ContextMenuCommandItem> list = new List<ContextMenuCommandItem>();
      ContextMenuCommandItem removeColumn = new ContextMenuCommandItem("Удалить поле");
      removeColumn.Image = Images.Delete;
      removeColumn.ClickDelegate += RemoveColumnClick;
      removeColumn.DisplayStyle = ItemDisplayStyle.Image;
      list.Add(removeColumn);
      return list;
    }

    private void RemoveColumnClick(MenuItemClickEventArgs eventArgs)
    {
      Parent.Children.Remove(this);
    }

    /// <summary>
    /// A column is written in masks as &lt;Text&gt;, which matches the angle-bracket parsing used
    /// for column references.
    /// </summary>
    public string PathName
    {
      get { return Text; }
    }

    public string Suffix
    {
      get { return ">"; }
    }

    public string Prefix
    {
      get { return "<"; }  
    }

    /// <summary>
    /// Searches the cached coefficient parts for a resolved field with the given path name, and
    /// returns null when none matches.
    /// </summary>
    public DocSchemaTableField GetCoefTableField(string name)
    {
      foreach (MaskPart part in MaskCoefParts)
      {
        if (part.IsValue)
        {
          DocSchemaTableField schemaField = part.Tag as DocSchemaTableField;
          if (schemaField != null)
          {
            if(schemaField.PathName == name)
              return schemaField;
          }
        }
      }
      return null;
    }

    private string _documentColumn = string.Empty;
    private List<MaskPart> _documentOutputMaskParts = new List<MaskPart>();
    private List<MaskPart> _documentOutputMaskCounterParts = new List<MaskPart>();
    private string _mask = string.Empty;
    private readonly List<MaskPart> _maskParts = new List<MaskPart>();
    private string _coef = string.Empty;
    private List<MaskPart> _maskCoefParts = new List<MaskPart>();
    private PatternGroupColumnType _columnType = PatternGroupColumnType.NOT_CATEGORIZE;
    private string _documentOutputMask;
    private double _precision;

    /// <summary>
    /// A detached item counts as loading, so checks also wait until the item is placed under a
    /// DocPattern.
    /// </summary>
    private bool IsLoading
    {
      get
      {
        DocPattern pattern = MainParent as DocPattern;
        if (pattern == null)
          return true;
        return pattern.IsLoading;
      }
    }

    /// <summary>
    /// Runs every check in turn, and each one recomputes the combined flag, so the last call leaves
    /// the final result. If the pattern is still loading, each check returns without doing
    /// anything.
    /// </summary>
    public override void DoChecking()
    {
      ParseFieldMask();
      ParseMaskCoef();
      ParseDocOutputMask();
      CheckDocumentColumn();
    }

    public override string Category
    {
      get
      {
        // The chapter category is used only when the parent group is a chapter; any other parent,
        // or no group at all, gives the general category.
        PatternGroupItem group = Parent as PatternGroupItem;
        if (group == null)
          return "Поля";
        if (group.IsChapter)
          return "Поля раздела";
        return "Поля";
      }
    }
  }
}
