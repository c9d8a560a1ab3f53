/*
 * A pipeline note item that turns a collection property of an object into a list of strings.
 * ObjectList names the collection field, Mask builds header text from an object, and GroupMask
 * builds a key that splits the collection into groups. Each mask setter reparses its text into
 * MaskPart lists, stores the resolved schema field in each value part's Tag, and updates its own
 * validity flag and IsPatternValid. Process reads the collection, groups its elements, runs the
 * base pipeline on each element and flattens the groups, optionally joining each group into one
 * line.
 */
using System;
using System.Collections.Generic;

using Galmeria.Studio.Utils;
using Galmeria.Studio.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio.DocCore;
using Galmeria.Studio;
using Galmeria.Platform;

namespace Galmeria.Studio.NoteCore
{
    [ItemSerializable]
    public class NoteStringListItem : NotePipelineItem
    {
        /// <summary>
        /// All three flags start true, so a new item with empty masks reports itself valid before
        /// any parse runs.
        /// </summary>
        public NoteStringListItem()
        {
            Text = "Список строк";
            IsMaskValid = true;
            IsObjectListValid = true;
            IsGroupMaskValid = true;

            Image = Images.Reestr;
        }

        public override Tree.IItem Copy()
        {
            var copy = base.Copy() as NoteStringListItem;

            // ObjectList is assigned first so the copy resolves its sub-object type before Mask
            // and GroupMask parse against SubObjectsSchemaTable.
            copy.ObjectList = ObjectList;
            copy.AllowStraightening = AllowStraightening;
            copy.Mask = Mask;
            copy.GroupMask = GroupMask;
            copy.StraighteningSplitter = StraighteningSplitter;

            return copy;
        }

        #region Список объектов

        private string _objectList = string.Empty;

        [Property(Text = "Список объектов", 
            EditorType = typeof(Galmeria.Design.SelectObjectEditor), 
            Category = "1. Список объектов")]
        [ItemPropertySerializable]
        [PropertyOrder(1)]
        public string ObjectList
        {
            get { return _objectList; }
            set
            {
                _objectList = value;
                ParseObjectList();
            }
        }
        /// <summary>
        /// The single part's Tag holds the collection field that SubObjectType and Process read.
        /// The list starts empty, so SubObjectType returns null until a parse runs.
        /// </summary>
        private List<MaskPart> _objectListParts = new List<MaskPart>();

        [Property(Text = "Корректный ввод:", Category = "1. Список объектов", ReadOnly = true)]
        [PropertyOrder(2)]
        public bool IsObjectListValid { get; set; }

        /// <summary>
        /// Opens the pattern mask editor on the current ObjectList and returns the mask left in it.
        /// Without a SchemaTable the editor is not shown and the current text comes back unchanged.
        /// The filter lets through the root table and only those fields whose HazSubList is true.
        /// </summary>
        public string SelectObjectList()
        {
            using (var editor = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = ObjectList;
                var root = SchemaTable;
                if (root == null)
                {
                    return ObjectList;
                }
                
                editor.Filter = (item) => {
                    if (item == root)
                    {
                        return true;
                    }
                    var pipelne = item as DocSchemaTableField;
                    if (pipelne == null)
                    {
                        return false;
                    }
                    return pipelne.HazSubList;
                };
                
                editor.SetRoot(root);
                editor.ShowEditor();
                return editor.Mask;
            }
        }
        
        private void ParseObjectList()
        {
            // While loading, the setter only stores the text. Parts, Tags and flags keep their
            // previous values until DoChecking reparses them.
            if (IsLoading)
            {
                return;
            }

            IsObjectListValid = true;

            _objectListParts = MaskPart.ParseMask(ObjectList, "<", ">");
            // More than one part is invalid because Process and SubObjectType use only the first
            // part.
            if (_objectListParts.Count > 1)
            {
                IsObjectListValid = false;
            }

            foreach (var part in _objectListParts)
            {
                // Every part must be a value part that resolves in SchemaTable. An unresolved name
                // still stores null in Tag, and Process then returns an empty list.
                if (part.IsValue == false)
                {
                    IsObjectListValid = false;
                    continue;
                }

                if (SchemaTable == null)
                {
                    IsObjectListValid = false;
                    continue;
                }

                var field = SchemaTable.GetTableField(part.Part);
                if (field == null)
                {
                    IsObjectListValid = false;
                }
                part.Tag = field;
            }

            SetIsPatternValid();
        }

        public List<MaskPart> ObjectListParts
        {
            get { return _objectListParts; }
        }

        #endregion

        #region Маска полей

        private string _mask = string.Empty;

        [ItemPropertySerializable]
        [Property(Text = "Маска", 
            EditorType = typeof(Galmeria.Design.SelectObjectEditor), 
            Category = "2. Маска")]
        [PropertyOrder(1)]
        public string Mask { 
            get { return _mask; }
            set
            {
                _mask = value;
                ParseFieldMask();
            }
        }

        [Property(Text = "Корректный ввод:", Category = "2. Маска", ReadOnly = true)]
        [PropertyOrder(2)]
        public bool IsMaskValid { get; set; }
        
        /// <summary>
        /// Same editor flow as SelectObjectList, without a filter and rooted at
        /// SubObjectsSchemaTable. Fields are therefore picked from the element type when a
        /// sub-object type is known, and from SchemaTable otherwise.
        /// </summary>
        public string SelectMask()
        {
            using (var editor = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = Mask;
                
                var root = SubObjectsSchemaTable;
                if (root == null)
                {
                    return Mask;
                }
                
                editor.SetRoot(root);
                editor.ShowEditor();
                return editor.Mask;
            }
        }

        private List<MaskPart> _maskParts = new List<MaskPart>();

        private void ParseFieldMask()
        {
            if (IsLoading)
            {
                return;
            }

            IsMaskValid = true;

            _maskParts = MaskPart.ParseMask(Mask, "<", ">");

            // Unlike the other two masks, this one allows literal text, and only its value parts
            // are resolved in SubObjectsSchemaTable. That table depends on ObjectList having been
            // parsed first.
            foreach (var part in _maskParts)
            {
                if (part.IsValue == false)
                {
                    continue;
                }

                if (SubObjectsSchemaTable == null)
                {
                    IsMaskValid = false;
                    continue;
                }

                var field = SubObjectsSchemaTable.GetTableField(part.Part);
                if (field == null)
                {
                    IsMaskValid = false;
                }
                part.Tag = field;
            }

            SetIsPatternValid();
        }

        public List<MaskPart> MaskParts
        {
            get { return _maskParts; }
        }

        #endregion

        #region Группировка

        private string _groupMask = string.Empty;

        [ItemPropertySerializable]
        [Property(Text = "Маска группировки", 
            EditorType = typeof(Galmeria.Design.SelectObjectEditor),
            Category = "3. Группировка")]
        [PropertyOrder(1)]
        [DynamicPropertyFilter("HasSubObjectType", "True", "Да")]
        public string GroupMask
        {
            get { return _groupMask; }
            set
            {
                _groupMask = value;
                ParseFieldGroupMask();
            }
        }

        [Property(Text = "Корректный ввод:", Category = "3. Группировка", ReadOnly = true)]
        [PropertyOrder(2)]
        [DynamicPropertyFilter("HasSubObjectType", "True", "Да")]
        public bool IsGroupMaskValid { get; set; }

        /// <summary>
        /// When true, each group is emitted as one line joined with StraighteningSplitter instead
        /// of one line per string (see ObjectListGroup.GetResult).
        /// </summary>
        [PropertyOrder(3)]
        [ItemPropertySerializable]
        [DynamicPropertyFilter("HasSubObjectType", "True", "Да")]
        [Property(Text = "Выпрямлять группу:",
            Category = "3. Группировка")]
        public bool AllowStraightening
        {
            get;
            set;
        }

        [ItemPropertySerializable]
        [PropertyOrder(3)]
        [DynamicPropertyFilter("HasSubObjectType", "True", "Да")]
        [DynamicPropertyFilter("AllowStraightening", "True", "Да")]
        [Property(Text = "Разделитель:",
            Category = "3. Группировка")]
        public string StraighteningSplitter
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the table of the element type when ObjectList resolves to a collection with a
        /// known element type, and the note's own SchemaTable otherwise. Its result can change each
        /// time ObjectList is reparsed.
        /// </summary>
        public DocSchemaTable SubObjectsSchemaTable
        {
            get {
                var type = SubObjectType;
                if (type != null)
                {
                    return DocSchema.GetTable(type);
                }
                return SchemaTable;
            }
        }
        
        /// <summary>
        /// Same flow as SelectMask, applied to the grouping key.
        /// </summary>
        public string SelectGroupMask()
        {
            using (var editor = DocCoreUtils.PatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = GroupMask;
                
                var root = SubObjectsSchemaTable;
                if (root == null)
                {
                    return GroupMask;
                }
                
                editor.SetRoot(root);
                editor.ShowEditor();
                return editor.Mask;
            }
        }

        private List<MaskPart> _groupMaskParts = new List<MaskPart>();

        private void ParseFieldGroupMask()
        {
            if (IsLoading)
            {
                return;
            }

            IsGroupMaskValid = true;

            _groupMaskParts = MaskPart.ParseMask(GroupMask, "<", ">");

            // Every part must be a value part, and names are resolved in SubObjectsSchemaTable.
            foreach (var part in _groupMaskParts)
            {
                if (part.IsValue == false)
                {
                    IsGroupMaskValid = false;
                    continue;
                }

                if (SchemaTable == null)
                {
                    IsGroupMaskValid = false;
                    continue;
                }

                var field = SubObjectsSchemaTable.GetTableField(part.Part);
                if (field == null)
                {
                    IsGroupMaskValid = false;
                }
                part.Tag = field;
            }

            SetIsPatternValid();
        }

        public List<MaskPart> GroupMaskParts
        {
            get { return _groupMaskParts; }
        }

        private void SetIsPatternValid()
        {
            IsPatternValid = IsObjectListValid && IsGroupMaskValid && IsMaskValid;
        }

        #endregion

        #region Дополнительные свойства


        /// <summary>
        /// Returns the element type of the collection named by ObjectList: the T of a List&lt;T&gt;
        /// property, or the ChildrenType of a NoteChildrenAttribute on the property type, including
        /// inherited attributes. It is null unless ObjectList parsed into exactly one part with a
        /// resolved field. For a property of type List&lt;Order&gt; it returns Order.
        /// </summary>
        public Type SubObjectType
        {
            get
            {
                if (_objectListParts.Count != 1)
                {
                    return null;
                }

                var field = _objectListParts[0].Tag as DocSchemaTableField;
                if (field == null)
                {
                    return null;
                }

                var type = field.PropertyInfo.PropertyType;
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    return type.GetGenericArguments()[0];
                }
                var ca = (NoteChildrenAttribute[])type.GetCustomAttributes(typeof(NoteChildrenAttribute), true);
                if (ca.Length > 0)
                {
                    return ca[0].ChildrenType;
                }

                return null;
            }
        }

        [Property(Visible = false)]
        public bool HasSubObjectType
        {
            get { return SubObjectType != null; }
        }

        #endregion

        #region Скрипт


        /// <summary>
        /// When ObjectList is empty, returns the mask text for obj, if it is non-empty, followed by
        /// the base pipeline output. Otherwise reads the collection field from the first ObjectList
        /// part and returns an empty list when that field is unresolved or its value is not
        /// enumerable. It then appends the lines of each group as the dictionary enumerates them.
        /// </summary>
        public override List<string> Process(object obj)
        {
            var ret = new List<string>();

            if (string.IsNullOrEmpty(_objectList))
            {
                var maskVal = GetMaskVal(obj);
                if (string.IsNullOrEmpty(maskVal) == false)
                {
                    ret.Add(maskVal);
                }
                ret.AddRange(base.Process(obj));
                return ret;
            }

            var field = _objectListParts[0].Tag as DocSchemaTableField;
            if (field == null)
            {
                return new List<string>();
            }
            var fildObj = field.GetValue(obj) as System.Collections.IEnumerable;
            if (fildObj == null)
            {
                return new List<string>();
            }

            var groups = ProcessChildren(fildObj);

            foreach (var item in groups)
            {
                ret.AddRange(item.Value.GetResult(AllowStraightening, StraighteningSplitter));
            }

            return ret;
        }

        /// <summary>
        /// With no child items, the ToString of each element goes into one group keyed by the empty
        /// string, with no header. Otherwise each element's key is built from GroupMaskParts the
        /// same way GetMaskVal builds text, so an empty GroupMask puts every element in one group.
        /// The first element with a new key sets that group's header from Mask, and every element's
        /// base pipeline output is appended to its group. Keys A, B, A give two groups, and A holds
        /// the output of the first and third elements.
        /// </summary>
        private Dictionary<string, ObjectListGroup> ProcessChildren(System.Collections.IEnumerable enumerable)
        {
            Dictionary<string, ObjectListGroup> groups = new Dictionary<string, ObjectListGroup>();

            if (Children.Count == 0)
            {
                var group = new ObjectListGroup() { Filter = string.Empty, GroupValue = string.Empty };
                groups.Add(string.Empty, group);
                foreach (var item in enumerable)
                {
                    group.StrList.Add(item.ToString());
                }
                return groups;
            }

            foreach (var item in enumerable)
            {
                var groupText = string.Empty;
                foreach (var part in GroupMaskParts)
                {
                    if (part.IsValue == false)
                    {
                        groupText += part.Part;
                    }
                    else
                    {
                        var f = part.Tag as DocSchemaTableField;
                        if (f != null)
                        {
                            var v = f.GetValue(item);
                            if (v != null)
                            {
                                groupText += v.ToString();
                            }
                        }
                    }
                }

                var group = new ObjectListGroup();
                if (groups.ContainsKey(groupText))
                {
                    group = groups[groupText];
                }
                else
                {
                    group.GroupValue = GetMaskVal(item);
                    group.Filter = groupText;
                    groups.Add(groupText, group);
                }
                group.StrList.AddRange(base.Process(item));
            }

            return groups;
        }



        /// <summary>
        /// Holds the lines of one group: GroupValue is its header, Filter is the key it was grouped
        /// by, and StrList collects the lines from its elements.
        /// </summary>
        private class ObjectListGroup
        {
            public string GroupValue { get; set; }
            public string Filter { get; set; }
            public List<string> StrList
            {
                get
                {
                    return _strList;
                }
            }

            /// <summary>
            /// When straightened, the group becomes one string: the items are joined by the
            /// splitter and the header is prepended without a separator. Header "G: ", items a and
            /// b, and splitter ", " give "G: a, b". A splitter is added only after non-empty text,
            /// so leading empty items add none, and an empty group still yields one string.
            /// Otherwise the header is its own line before the items.
            /// </summary>
            public List<string> GetResult(bool allowStraightening, string straighteningSplitter)
            {
                var res = new List<string>();
                if (allowStraightening)
                {
                    var s = string.Empty;
                    foreach (var item in StrList)
                    {
                        if (string.IsNullOrEmpty(s) == false)
                        {
                            s += straighteningSplitter;
                        }
                        s += item;
                    }
                    if (string.IsNullOrEmpty(GroupValue) == false)
                    {
                        s = GroupValue + s;
                    }
                    res.Add(s);
                }
                else
                {
                    if (string.IsNullOrEmpty(GroupValue) == false)
                    {
                        res.Add(GroupValue);
                    }
                    res.AddRange(StrList);
                }
                return res;
            }

            private List<string> _strList = new List<string>();
        }
        
        /// <summary>
        /// Concatenates literal parts with the string values of resolved fields read from obj.
        /// Unresolved fields and null values add nothing. Parts [literal "No ", value Num] with Num
        /// = 7 give "No 7".
        /// </summary>
        private string GetMaskVal(object obj)
        {
            var ret = string.Empty;
            foreach (var part in MaskParts)
            {
                if (part.IsValue == false)
                {
                    ret += part.Part;
                }
                else
                {
                    var f = part.Tag as DocSchemaTableField;
                    if (f != null)
                    {
                        var v = f.GetValue(obj);
                        if (v != null)
                        {
                            ret += v.ToString();
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// ObjectList is parsed first because SubObjectsSchemaTable, which the group and field
        /// masks use, depends on its resolved parts. Each parse is still skipped while IsLoading is
        /// true.
        /// </summary>
        public override void DoChecking()
        {
            ParseObjectList();
            ParseFieldGroupMask();
            ParseFieldMask();
        }


        #endregion      
    }
}
