/*
 * Turns a set of root objects into a flat list of document records according to a named pattern.
 * BuildDocument mirrors the pattern's group items as a tree of DocUnionRecordItem nodes and
 * indexes that tree by table type. It then walks the objects and their children through the
 * pattern's child provider, attaching each object to the unions that match its runtime type. The
 * collected records are flattened either through the union tree (grouping by tables) or from a
 * flat list, and then bracketed counters are substituted and escaped line breaks expanded. Tables
 * with substructure are filled by a separate builder per sub-pattern, so nested builds never share
 * this instance's state.
 */
using System.Collections;
using System.Collections.Generic;
using Galmeria.Studio.Tree;
using System;
using Galmeria.Studio.Utils;

namespace Galmeria.Studio.DocCore {
  /// <summary>
  /// Построитель документа
  /// </summary>
  public class DocBuilder {

    private DocPattern _pattern;
    private IChildProvider _childProvider;

    /// <summary>
    /// Last text seen before each counter, keyed by counter name; a changed prefix makes
    /// IsNeedResetCounter restart that counter. BuildDocument does not clear it, so it carries over
    /// between builds on the same instance.
    /// </summary>
    private Dictionary<string, string> _prevPreficsCounters = new Dictionary<string, string>();

    /// <summary>
    /// Returns null when the pattern cannot be loaded, and a report with no generated records when
    /// rootItems is null. BuildUnions must run before BuildTableCache, which reads _rootUnion, and
    /// both must run before AppendObject, which relies on the cache.
    /// </summary>
    public DocReport BuildDocument(System.Collections.IList rootItems, string docPatternName) {
      _docRecords.Clear();
      _pattern = DocPattern.Load(docPatternName);

      if (_pattern == null) {
        return null;
      }

      DocReport report = new DocReport(_pattern);

      if (rootItems == null) {
        return report;
      }

      // Построение списка таблиц, которые содержат текущий документ
      BuildUnions(_pattern);

      // Построение кеша таблиц типов <-> список таблиц
      BuildTableCache();

      // A null provider means only the root items are visited, because GetChildren then returns
      // null.
      _childProvider = _pattern.DocSchema.ChildProvider;

      foreach (object o in rootItems) {
        AppendObject(o);
      }

      //Построение записей документа только если нужно группировать по таблицам. Иначе используется старый метод
      if (_pattern.DoGroupByTables) {
        report.DocRecords = GenerateDocRecords(_rootUnion);
      }
      else {
        report.DocRecords = GenerateDocRecords();
      }

      // Counters run before end-line expansion, so the prefix compared in IsNeedResetCounter is
      // field text whose backslash-n sequences are not yet line breaks.
      ProccessCounters(report.DocRecords);
      ProccessEndLine(report.DocRecords);

      return report;
    }

    /// <summary>
    /// Used for sub-documents: the same setup as the public overload, but it takes the pattern
    /// directly, always generates grouped records from the union tree, and does no counter or
    /// end-line processing.
    /// </summary>
    private List<DocRecord> BuildDocument(System.Collections.IList rootItems, DocPattern pattern) {
      _docRecords.Clear();
      _pattern = pattern;

      if (_pattern == null) {
        return null;
      }

      // Построение списка таблиц, которые содержат текущий документ
      BuildUnions(_pattern);

      // Построение кеша таблиц типов <-> список таблиц
      BuildTableCache();

      _childProvider = _pattern.DocSchema.ChildProvider;

      foreach (object item in rootItems) {
        AppendObject(item);
      }

      return GenerateDocRecords(_rootUnion);
    }

    /// <summary>
    /// Рекурсивно формирует список записей документа из записей и набора категорий
    /// </summary>
    private List<DocRecord> GenerateDocRecords(IItem item) {
      List<DocRecord> records = new List<DocRecord>();

      IItemComposite composite = item as IItemComposite;
      if (composite == null) {
        return records;
      }

      if (item is DocUnionRecordItem) {
        records.AddRange(GenerateGroupRecords(item as DocUnionRecordItem));
      }
      else if (item is IItemComposite) {

        foreach (IItem subRecord in (item as IItemComposite).Children) {
          records.AddRange(GenerateDocRecords(subRecord));
        }

      }

      return records;
    }

    /// <summary>
    /// Flat mode: each record collected by AppendObjectToList is expanded in insertion order, with
    /// no sorting, merging or category headers.
    /// </summary>
    private List<DocRecord> GenerateDocRecords() {
      List<DocRecord> records = new List<DocRecord>();

      foreach (DocRecord rec in _docRecords) {
        records.AddRange(rec.GenerateGroupRecords(_pattern.Document));
      }

      return records;
    }

    /// <summary>
    /// Обработка символов конца строки и так далее.
    /// </summary>
    /// <param name="records"></param>
    private void ProccessEndLine(List<DocRecord> records) {
      string tempS;
      foreach (DocRecord rec in records) {
        foreach (DocRecordField field in rec.Fields) {
          tempS = field.StringValue;
          // Replaces a backslash followed by n in the pattern text with a real newline; for
          // example, a, backslash, n, b (four characters) becomes a, newline, b.
          tempS = tempS.Replace("\\n", "\n");
          field.StringValue = tempS;
        }
      }
    }
    //Обработка счётчиков [счётчик]
    private void ProccessCounters(List<DocRecord> records) {
      string tempS;
      List<MaskPart> partsList;
      PatternCounterItem.CounterItem.CounterValueItem counter;

      foreach (DocRecord rec in records) {
        foreach (DocRecordField field in rec.Fields) {

          tempS = string.Empty;
          // Splits the field text into literal parts and parts enclosed in [ and ]. Literal text
          // is copied as is, and each bracketed name is looked up as a counter on the record's
          // group item.
          partsList = MaskPart.ParseMask(field.StringValue, "[", "]");

          foreach (MaskPart part in partsList) {
            if (!part.IsValue) {
              tempS += part.Part;
            }
            else {
              // At this point tempS holds everything emitted before the counter in this field and
              // serves as its prefix; a name that is not a counter is written back as the bare
              // part text.
              counter = rec.GroupItem.GetCounter(part.Part);

              if (counter != null) {
                // Example: fields "1.[n]", "1.[n]", "2.[n]" give prefixes "1.", "1.", "2.". The
                // first registers its prefix, the second keeps counting, and the third resets n
                // before reading its value.
                if (!IsNeedResetCounter(tempS, part.Part)) {
                  tempS += counter.Value;
                }
                else {
                  counter.ResetCounter();
                  tempS += counter.Value;
                }
              }
              else {
                tempS += part.Part;
              }
            }
          }

          field.StringValue = tempS;

        }
      }
    }

    /// <summary>
    /// Возвращает флаг, нужно ли сбросить счетчик counterName, если его префикс = prefics.
    /// </summary>
    private bool IsNeedResetCounter(string prefics, string counterName) {
      // The first sighting of a counter only records its prefix and never resets.
      if (!_prevPreficsCounters.ContainsKey(counterName)) {
        _prevPreficsCounters.Add(counterName, prefics);
        return false;
      }

      string tempPrefics;
      _prevPreficsCounters.TryGetValue(counterName, out tempPrefics);

      if (tempPrefics == prefics) {
        return false;
      }

      // Stores the new prefix so later fields with the same prefix continue the restarted count.
      _prevPreficsCounters[counterName] = prefics;
      return true;
    }

    /// <summary>
    /// Рекурсивно формирует список записей документа из записей и набора категорий
    /// </summary>
    private List<DocRecord> GenerateGroupRecords(DocUnionRecordItem item) {
      List<DocRecord> records = new List<DocRecord>();

      // A pure category (no table item and no category grouping) gets a header record, possibly
      // followed by a blank line; it is dropped again below if nothing follows it.
      if (item.GroupItem.GetTableItem() == null && !item.GroupItem.DoCategoryGrouping) {
        records = GenerateCategory(item.GroupItem as PatternDocCategoryItem);
      }

      List<DocRecord> childrenRecords = new List<DocRecord>();

      // Сортировка по полям группировки
      List<DocRecord> temp = item.GetRecordList();
      // GetRecordList returns the union's own backing list, so this sort reorders the stored
      // records in place.
      CollectionUtills.InsertionSort(temp);

      bool hasSplitLine = false;
      foreach (DocRecord rec in temp) {
        // Each record learns whether the previous record's group asked for a split line; the first
        // record always gets false.
        rec.HasSplitLine = hasSplitLine;
        childrenRecords.AddRange(rec.GenerateGroupRecords(_pattern.Document));
        hasSplitLine = rec.GroupItem.HasSplitLine;
      }

      // Child unions are emitted after this union's own records, recursively.
      foreach (IItem subItem in item.Children) {
        childrenRecords.AddRange(GenerateDocRecords(subItem));
      }

      if (item.GroupItem.HasEndSpaceLine) {
        if (childrenRecords.Count > 0) {
          DocRecord sl = new DocRecord(_pattern.Document);
          childrenRecords.Add(sl);
        }
      }

      // An empty group emits nothing at all, not even its category header; for example, a category
      // whose tables matched no objects disappears from the document.
      if (childrenRecords.Count == 0) {
        return new List<DocRecord>();
      }

      records.AddRange(childrenRecords);

      return records;
    }

    private List<DocRecord> GenerateCategory(PatternDocCategoryItem item) {
      List<DocRecord> records = new List<DocRecord>();

      if (item == null) {
        return records;
      }

      // A record with no source object stands for the category itself; GetOwnDocRecord renders it
      // against the pattern's document.
      DocRecord rec = new DocRecord(null, item);
      DocRecord categoryRecord = rec.GetOwnDocRecord(_pattern.Document);

      records.Add(categoryRecord);

      if (item.HasStartSpaceLine) {
        records.Add(new DocRecord(_pattern.Document));
      }

      return records;
    }

    private void AppendChildren(IList children) {
      if (children == null) {
        return;
      }

      foreach (object item in children) {
        AppendObject(item);
      }
    }

    /// <summary>
    /// Returns null when there is no child provider, which ends recursion at the current object.
    /// </summary>
    private IList GetChildren(object obj) {
      if (_childProvider == null) {
        return null;
      }
      return _childProvider.GetChildren(obj);
    }

    /// <summary>
    /// Depth-first: the object itself is placed before its children, so a parent registers its
    /// records before its descendants do.
    /// </summary>
    private void AppendObject(object item) {
      AppendObjectThis(item);

      IList children = GetChildren(item);

      if (children == null) {
        return;
      }

      foreach (object child in children) {
        AppendObject(child);
      }

    }

    private void AppendObjectThis(object item) {

      // Objects the provider rejects are skipped, but AppendObject still visits their children.
      if (_childProvider != null && !_childProvider.UseObjectInDocument(item)) {
        return;
      }

      Type itemType = item.GetType();

      // Lookup is by exact runtime type, so an object whose type merely derives from a table type
      // finds no tables.
      List<DocUnionRecordItem> tables = GetTables(itemType);

      if (tables == null) {
        return;
      }

      foreach (DocUnionRecordItem tableDoc in tables) {
        if (_pattern.DoGroupByTables) {
          AppendObject(item, null, tableDoc);
        }
        else {
          AppendObjectToList(item, null, tableDoc);
        }
      }
    }

    private Dictionary<Type, List<DocUnionRecordItem>> _tableCache = new Dictionary<Type, List<DocUnionRecordItem>>();

    /// <summary>
    /// Returns null, not an empty list, for types that no table uses; callers must check for it.
    /// </summary>
    public List<DocUnionRecordItem> GetTables(Type type) {
      if (_tableCache.ContainsKey(type)) {
        return _tableCache[type];
      }

      return null;
    }

    /// <summary>
    /// Requires BuildUnions to have set _rootUnion, otherwise GetChildTables dereferences null.
    /// Each table type maps to the distinct unions that receive its objects first.
    /// </summary>
    public void BuildTableCache() {
      _tableCache.Clear();
      List<DocUnionRecordItem> records = GetChildTables(_rootUnion);

      foreach (DocUnionRecordItem record in records) {

        PatternTableItem tableItem = record.GroupItem as PatternTableItem;

        if (tableItem != null) {

          //Профиль должен отображатся не только на таблице "Профиль", но и на категории "Профиль"
          DocUnionRecordItem item = record.GetUpLevelGroupingItem();

          if (_tableCache.ContainsKey(tableItem.SchemaTable.TableType)) {
            List<DocUnionRecordItem> tables = _tableCache[tableItem.SchemaTable.TableType];
            if (!tables.Contains(item)) {
              tables.Add(item);
            }
          }
          else {
            List<DocUnionRecordItem> tables = new List<DocUnionRecordItem>();

            tables.Add(item);

            _tableCache.Add(tableItem.SchemaTable.TableType, tables);
          }
        }
      }
    }

    /// <summary>
    /// Pre-order flattening of every DocUnionRecordItem under the composite, including the
    /// composite itself.
    /// </summary>
    private List<DocUnionRecordItem> GetChildTables(IItemComposite composite) {
      List<DocUnionRecordItem> tables = new List<DocUnionRecordItem>();

      if (composite is DocUnionRecordItem) {
        tables.Add(composite as DocUnionRecordItem);
      }

      foreach (IItem child in composite.Children) {
        if (child is IItemComposite) {
          tables.AddRange(GetChildTables(child as IItemComposite));
        }
      }

      return tables;
    }

    /// <summary>
    /// Records go into the parent record's list when nested, otherwise into the union's own list. A
    /// record that matches an existing one by category is merged into it through AppendRecord
    /// instead of being added. Descent then continues from the surviving record, so deeper nesting
    /// collects under it.
    /// </summary>
    private void AppendObject(object item, DocRecord parentRec, DocUnionRecordItem unionRec) {
      DocRecord rec = new DocRecord(item, unionRec.GroupItem);
      rec.UnionRecord = unionRec;

      List<DocRecord> recordList;

      if (parentRec != null) {
        recordList = parentRec.GetRecordList();
      }
      else {
        recordList = unionRec.GetRecordList();
      }

      // Substructure is built on the new record before the merge check, so it is computed even
      // when the record is then merged into an existing one.
      AddObjectSubStructure(item, rec, unionRec);

      DocRecord findedRecord = FindRecord(recordList, rec);
      if (findedRecord == null) {
        findedRecord = rec;

        recordList.Add(rec);
      }
      else {
        findedRecord.AppendRecord(rec);
      }

      foreach (IItem child in unionRec.Children) {
        DocUnionRecordItem tableRec = child as DocUnionRecordItem;

        // Types holds the table types of the child union and all of its descendants, so the object
        // is routed only down branches that can hold it.
        if (tableRec != null && tableRec.Types.Contains(item.GetType())) {
          AppendObject(item, findedRecord, tableRec);
        }
      }
    }

    private List<DocRecord> _docRecords = new List<DocRecord>();

    /// <summary>
    /// Flat mode keeps one record per object and table, ignoring parentRec and child unions.
    /// </summary>
    private void AppendObjectToList(object item, DocRecord parentRec, DocUnionRecordItem unionRec) {
      DocRecord rec = new DocRecord(item, unionRec.GroupItem);
      rec.UnionRecord = unionRec;

      _docRecords.Add(rec);
    }

    /// <summary>
    /// Does nothing unless the union has a table item whose schema table has substructure and which
    /// owns sub-patterns.
    /// </summary>
    private void AddObjectSubStructure(object item, DocRecord record, DocUnionRecordItem unionRec) {
      PatternTableItem tableItem = unionRec.GroupItem.GetTableItem();

      if (tableItem == null) {
        return;
      }

      if (!tableItem.SchemaTable.HasSubstructure) {
        return;
      }

      List<DocPattern> subPatterns = tableItem.GetChildren<DocPattern>();

      if (subPatterns.Count == 0) {
        return;
      }

      foreach (DocPattern p in subPatterns) {
        // A fresh builder is used per sub-pattern because BuildDocument resets _docRecords,
        // _rootUnion and the table cache held by the instance.
        DocBuilder builder = new DocBuilder();
        IList data = GetStructureData(item, p);

        // With no nested data, the object itself becomes the sole root of the sub-document.
        if (data.Count == 0) {
          data.Add(item);
        }

        record.SubRecords.AddRange(builder.BuildDocument(data, p));
      }

    }

    /// <summary>
    /// The first mask part of the sub-pattern names the field that holds the nested collection. Its
    /// IList value is copied into a new list the caller can add to, and any missing piece yields an
    /// empty list.
    /// </summary>
    private IList GetStructureData(object item, DocPattern subPattern) {
      List<object> items = new List<object>();

      if (subPattern.MaskParts.Count == 0) {
        return items;
      }

      MaskPart maskPart = subPattern.MaskParts[0];

      DocSchemaTableField field = maskPart.Tag as DocSchemaTableField;
      if (field == null) {
        return items;
      }

      IList data = field.GetValue(item) as IList;
      if (data == null) {
        return items;
      }

      foreach (object obj in data) {
        items.Add(obj);
      }

      return items;
    }

    /// <summary>
    /// Linear search that returns the first record whose category equals the new record's, or null.
    /// </summary>
    private DocRecord FindRecord(List<DocRecord> records, DocRecord record) {
      foreach (DocRecord r in records) {
        if (r.IsEqualCategory(record)) {
          return r;
        }
      }

      return null;
    }

    /// <summary>
    /// Only top-level pattern items that are PatternGroupItem become unions; each one builds its
    /// own subtree in its constructor.
    /// </summary>
    private void BuildUnions(DocPattern pattern) {
      _rootUnion = new ItemComposite();

      foreach (IItem item in pattern.Structure.Children) {
        PatternGroupItem groupItem = item as PatternGroupItem;
        if (groupItem != null) {
          DocUnionRecordItem unionRecord = new DocUnionRecordItem(groupItem);
          _rootUnion.Children.Add(unionRecord);
        }
      }
    }

    private IItemComposite _rootUnion;
  }

  /// <summary>
  /// Элемент объединения групп документа, формирует набор записей одной таблицы документа
  /// </summary>
  public class DocUnionRecordItem : ItemComposite {
    /// <summary>
    /// Table types of this union and of every descendant union, without duplicates; filled while
    /// the constructor builds the subtree.
    /// </summary>
    private List<Type> _types = new List<Type>();

    public DocUnionRecordItem()
      : base() {
    }

    /// <summary>
    /// Mirrors the group item's nested PatternGroupItem children as child unions, so one
    /// constructor call builds the whole subtree recursively.
    /// </summary>
    public DocUnionRecordItem(PatternGroupItem groupItem)
      : this() {
      GroupItem = groupItem;

      PatternTableItem table = groupItem.GetTableItem();
      if (table != null) {
        Types.Add(table.SchemaTable.TableType);
      }

      Build();
    }

    public List<Type> Types {
      get {
        return _types;
      }
    }

    private void Build() {

      foreach (IItem child in GroupItem.Children) {
        PatternGroupItem groupItem = child as PatternGroupItem;
        if (groupItem != null) {
          DocUnionRecordItem childUnion = new DocUnionRecordItem(groupItem);
          Children.Add(childUnion);

          foreach (Type t in childUnion.Types) {
            if (!Types.Contains(t)) {
              Types.Add(t);
            }
          }
        }
      }
    }

    public PatternGroupItem GroupItem {
      get;
      set;
    }

    /// <summary>
    /// GetRecordList and DocRecords expose the same mutable list, which callers fill and sort in
    /// place.
    /// </summary>
    public List<DocRecord> GetRecordList() {
      return _docRecords;
    }

    public List<DocRecord> DocRecords {
      get {
        return _docRecords;
      }
    }

    private List<DocRecord> _docRecords = new List<DocRecord>();

    /// <summary>
    /// Возвращает элемент "отвечающий" за категорию вместо элемента таблицы
    /// </summary>
    /// <returns></returns>
    public DocUnionRecordItem GetUpLevelGroupingItem() {
      // Climbs while the parent union does category grouping and returns the highest such
      // ancestor. For example, for table T under grouping C2 under grouping C1, where C1's parent
      // is not a grouping union, the result is C1.
      DocUnionRecordItem parentItem = Parent as DocUnionRecordItem;

      if (parentItem == null) {
        return this;
      }

      if(!parentItem.GroupItem.DoCategoryGrouping){
        return this;
      }

      return parentItem.GetUpLevelGroupingItem();
    }

  }
}
