/*
 * Represents one row of a grouped document and the tree of groups beneath it. A record is built
 * either from a document pattern, which gives one empty field per document column, or from a data
 * object and a group pattern, which gives one field per table column. AppendRecord merges another
 * record of the same group into this one, field by field. Child groups collect in the internal
 * record list, and GenerateGroupRecords flattens the tree into output rows. Records that are
 * compared or merged are matched field by field by index, so they must come from the same group
 * pattern.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Galmeria.Studio.Tree;
using Galmeria.Utils;

namespace Galmeria.Studio.DocCore {

    /// <summary>
    /// Класс, описывающий запись
    /// </summary>
    public class DocRecord : IComparable<DocRecord> {

        /// <summary>
        /// Builds an output-shaped record with one empty field per document column child, skipping
        /// any other children. GroupItem stays null.
        /// </summary>
        public DocRecord(PatternDocumentItem documentItem) {
            foreach (IItem item in documentItem.Children) {
                PatternDocumentColumnItem columnItem = item as PatternDocumentColumnItem;
                if (columnItem != null) {
                    DocRecordField field = new DocRecordField(columnItem);
                    Fields.Add(field);
                }
            }
        }

        /// <summary>
        /// Builds a data record in which each table column child reads its value from item. The
        /// child order becomes the index order that AppendRecord and IsEqualCategory rely on.
        /// </summary>
        public DocRecord(object item, PatternGroupItem groupItem) {
            GroupItem = groupItem;            
            foreach (IItem child in groupItem.Children) {
                PatternTableColumnItem columnItem = child as PatternTableColumnItem;
                if (columnItem != null) {
                    DocRecordField field = new DocRecordField(item, columnItem);
                    Fields.Add(field);
                }
            }
        }

        private readonly List<DocRecordField> _fields = new List<DocRecordField>();
        
        public List<DocRecordField> Fields {
            get {
                return _fields;
            }
        }

        public PatternGroupItem GroupItem { get; set; } 

        /// <summary>
        /// Serializes each field into a child item, keeping the field order.
        /// </summary>
        public DocRecordItem GetItem() {
            DocRecordItem recordItem = new DocRecordItem();
            foreach (DocRecordField field in Fields) {
                recordItem.Children.Add(field.GetItem());
            }
            return recordItem;
        }

        /// <summary>
        /// Merges record into this one by index, and only ADD columns change. String values are
        /// joined with the column's Splitter, empty incoming values are skipped, and no splitter
        /// goes before the first value: with ", " as the splitter, merging "" then "a" then "" then
        /// "b" gives "a, b". Digital values are summed. The incoming record must have at least as
        /// many fields as this one, because record.Fields[i] is read by the same index.
        /// </summary>
        public void AppendRecord(DocRecord record) {
            for (int i = 0; i < Fields.Count; i++) {
                if (Fields[i].TableColumnItem.ColumnType == PatternGroupColumnType.ADD) {
                    if (Fields[i].TableColumnItem.AddColumnType == PatternGroupAddColumnType.STRING) {
                        if (String.IsNullOrEmpty(record.Fields[i].StringValue)) {
                            continue;
                        }
                        if (!String.IsNullOrEmpty(Fields[i].StringValue)) {
                            Fields[i].StringValue += Fields[i].TableColumnItem.Splitter;
                        }
                        Fields[i].StringValue += record.Fields[i].StringValue;
                    }
                    if (Fields[i].TableColumnItem.AddColumnType == PatternGroupAddColumnType.DIGITAL) {
                        Fields[i].DoubleValue += record.Fields[i].DoubleValue;
                    }
                }
            }
        }

        /// <summary>
        /// Two records share a category when every CATEGORIZE field, and every field without a
        /// table column, has the same string value, and their sub-records match pairwise in order.
        /// A NOT_CATEGORIZE column makes the result false, so such a record never matches another.
        /// ADD columns are ignored.
        /// </summary>
        public bool IsEqualCategory(DocRecord record) {
            for (int i = 0; i < Fields.Count; i++) {
                if (Fields[i].TableColumnItem != null) {
                    if (Fields[i].TableColumnItem.ColumnType == PatternGroupColumnType.NOT_CATEGORIZE) {
                        return false;
                    }
                    if (Fields[i].TableColumnItem.ColumnType != PatternGroupColumnType.CATEGORIZE) {
                        continue;
                    }
                }

                if (!Equals(Fields[i].StringValue, record.Fields[i].StringValue)) {
                    return false;
                }
            }
            // Sub-record counts must be equal before the pairwise check runs. When neither side
            // has sub-records, this yields true.
            return SubRecords.Count == record.SubRecords.Count ? 
                !SubRecords.Where((t, i) => !t.IsEqualCategory(record.SubRecords[i])).Any() : false;
        }

        /// <summary>
        /// Looks fields up by DocFieldName, which is the document column name for both kinds of
        /// field. Returns the first match, or null.
        /// </summary>
        public DocRecordField this[string column] {
            get {
                foreach (var f in Fields) {
                    if (f.DocFieldName == column) {
                        return f;
                    }                       
                }
                return null;
            }
            
        }

        /// <summary>
        /// Matches on the table column's Text, so it only suits records built from a group pattern.
        /// For document-shaped records, TableColumnItem is null.
        /// </summary>
        public DocRecordField GetFieldByText(string part) {
            foreach (var f in Fields) {
                if (f.TableColumnItem.Text == part) {
                    return f;
                }
            }
            return null;
        }                

        public DocUnionRecordItem UnionRecord { get; set; }

        /// <summary>
        /// Child group records, filled through GetRecordList and then ordered and expanded by
        /// GenerateGroupRecords.
        /// </summary>
        private List<DocRecord> _records = new List<DocRecord>();

        internal List<DocRecord> GetRecordList() {
            return _records;
        }

        /// <summary>
        /// Flattens this group into rows in this order: an optional blank separator row, this
        /// group's processed row, its sub-records, and then each child group's rows recursively,
        /// after the children are sorted. A child gets a separator only when the previous sibling's
        /// group pattern has HasSplitLine, so the first child never gets one. For children A, B and
        /// C where only A's pattern splits, only B is preceded by a blank row.
        /// </summary>
        internal IEnumerable<DocRecord> GenerateGroupRecords(PatternDocumentItem patternDocumentItem) {
            CollectionUtills.InsertionSort(_records);
            List<DocRecord> recordList = new List<DocRecord>();
            if (HasSplitLine) {
                DocRecord docRecord = new DocRecord(patternDocumentItem);
                recordList.Add(docRecord);
            }
            DocRecord record = GetOwnDocRecord(patternDocumentItem);
            recordList.Add(record);
            recordList.AddRange(SubRecords);
            bool hasSplitLine = false;
            foreach (var subGroupRecord in GetRecordList()) {
                subGroupRecord.HasSplitLine = hasSplitLine;
                recordList.AddRange(subGroupRecord.GenerateGroupRecords(patternDocumentItem));
                hasSplitLine = subGroupRecord.GroupItem.HasSplitLine;
            }
            return recordList;
        }

        /// <summary>
        /// Projects this record onto the document columns. Each field whose document column exists
        /// receives its processed value, computed against this record so that output masks can
        /// refer to sibling fields. GroupItem is copied only if at least one field matched.
        /// </summary>
        public DocRecord GetOwnDocRecord(PatternDocumentItem patternDocumentItem) {
            DocRecord record = new DocRecord(patternDocumentItem);
            foreach (var field in Fields) {
                if (record[field.DocFieldName] != null) {
                    record[field.DocFieldName].StringValue = field.GetProcessedValue(this);
                    record.GroupItem = GroupItem;
                }
            }
            return record;
        }

        public bool HasSplitLine { get; set; }

        private readonly List<DocRecord> _subRecords = new List<DocRecord>();

        public List<DocRecord> SubRecords {
            get {
                return _subRecords;
            }
        }

        private CwColor _recordColor = CwColors.Black;

        public CwColor RecordColor {
            get {
                return _recordColor;
            }
            set {
                _recordColor = value;
            }
        }

        /// <summary>
        /// Orders records by the group's sort mask. Value parts name columns by Text and are
        /// compared in turn until one differs, and a literal "-" negates only the next value part.
        /// For sort mask parts "-", Date, Name, the order is Date descending, then Name ascending.
        /// Both records need a field for each named column.
        /// </summary>
        public int CompareTo(DocRecord other) {
            Debug.Assert(GroupItem.SortMaskParts != null, "GroupItem.SortMaskParts != null");
            int sign = 1;
            foreach (var mp in GroupItem.SortMaskParts) {
                if (!mp.IsValue) {
                    if (mp.Part == "-") {
                        sign = -1;
                    }
                } else {
                    DocRecordField myField = GetFieldByColumnName(mp.Part);
                    DocRecordField otherField = other.GetFieldByColumnName(mp.Part);
                    Debug.Assert(myField != null, "myField != null");
                    Debug.Assert(otherField != null, "otherField != null");
                    int r = sign * myField.CompareTo(otherField);
                    // Resets the sign so that a minus never carries past the column it precedes.
                    sign = 1;
                    if (r != 0) {
                        return r;
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Uses the same match as GetFieldByText: the first field whose table column Text equals
        /// column, or null.
        /// </summary>
        public DocRecordField GetFieldByColumnName(string column) {
            DocRecordField field = null;
            foreach (var f in Fields) {
                if (f.TableColumnItem.Text == column) {
                    field = f;
                    break;
                }
            }
            return field;
        }
        
    }
}
