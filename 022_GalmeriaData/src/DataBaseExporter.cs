/*
 * Copies data objects from their own data sources into a receiving data source, together with
 * their parents, children, list members, referenced files and kit structures. Export asks the user
 * to confirm, expands each exportable into data objects, and runs Exporting under a progress
 * window between BeginUpdateTypedSources and EndUpdateTypedSources. Each object goes through
 * Export, which applies the product filter, and then ExportInternal, which first asks IsExist for
 * an equal object already in the receiver. IsExist finds candidates with a DataTable filter from
 * GetExistFilter and keeps one only if IsSameParents agrees. _exportingDict maps each source
 * object copied in a run to its copy, so shared or cyclic references resolve to a single
 * destination object, and the static helpers run the same logic for one object or kit without
 * progress reporting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Galmeria.Reflection;
using Galmeria.Studio;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Tree;
using Galmeria.Studio.Utils;
using Galmeria.Utils;
using ExportProgressShower = Galmeria.Studio.Forms.ProgressShower;
using Font = System.Drawing.Font;

namespace Galmeria.Data
{
    public class DataBaseExporter
    {
        /// <summary>
        /// Maps each source object to the destination object created for it during this exporter's
        /// lifetime. Entries are added before any field is copied and are never removed, and
        /// IsExist consults both the keys and the values.
        /// </summary>
        private readonly Dictionary<IDataObject, IDataObject> _exportingDict = new Dictionary<IDataObject, IDataObject>();

        /// <summary>
        /// Exported starts empty and is filled only by Export. The static helpers pass an empty
        /// exportable array because they bypass Export.
        /// </summary>
        public DataBaseExporter(IExportable[] exportable, IDataSource receiver)
        {
            Exported = new List<IDataObject>();
            ExportableObjects = exportable;
            Receiver = receiver;
        }

        protected IExportable[] ExportableObjects { get; set; }
        public IDataSource Receiver { get; private set; }

        public List<IDataObject> Exported { get; private set; }

        public void Export()
        {
            // Only the first exportable's type is checked: the receiver must hold a
            // DataTypedSource for it, otherwise an error box is shown and nothing is exported.
            DataTypedSource sourceDataTypedSource =
                Receiver.DataTypedSources[ExportableObjects[0].DataType.Type] as DataTypedSource;

            if (sourceDataTypedSource == null)
            {
                GalvaRio.Utils.MessageBox.Show("Не возможно экспортировать!", "Экспортирование", BvMessageBoxButton.OK,
                                BvMessageBoxImage.Error);
                return;
            }

            // Builds the confirmation text from at most 25 names. For two objects A and B the
            // aggregate gives "A", "B", after the trailing separator is cut. With 30 objects, ",
            // ..." is appended after the 25th name.
            bool appendTrace = ExportableObjects.Count() > 25;

            string traceValue = ExportableObjects.Take(25).Aggregate("",
                                                                      (current, t) =>
                                                                      current + "\"" + t.Text + "\", ");
            traceValue = traceValue.Remove(traceValue.LastIndexOf(", "));
            if (appendTrace)
                traceValue += ", ...";

            // Answering No stops the export before any object is gathered or the receiver is
            // touched.
            if (Receiver == null ||
                GalvaRio.Utils.MessageBox.Show("Вы уверенны что хотите произвести экспортирование " + traceValue +
                                " в \"" + Receiver.Text + "\"",
                                "Экспортирование", BvMessageBoxButton.YesNo,
                                BvMessageBoxImage.Question) == BvDialogResult.No)
                return;


            List<IDataObject> exportableDataObjects = new List<IDataObject>();

            // An exportable may expand to several data objects. The total count sizes the progress
            // bar, which Exporting advances by one per object.
            foreach (IExportable exportable in ExportableObjects)
                exportableDataObjects.AddRange(exportable.GetExportableDataObjects());

            ExportProgressShower progressShower = new ExportProgressShower("Экпортирование",
                                                                            exportableDataObjects.Count);

            // The matching end call sits in finally, so the receiver leaves update mode even when
            // an export step throws.
            Receiver.BeginUpdateTypedSources();

            try
            {
                progressShower.Start(state =>
                                     Exported.AddRange(
                                         Exporting(state, exportableDataObjects)));
            }
            finally
            {
                Receiver.EndUpdateTypedSources();
            }
        }

        private IEnumerable<IDataObject> Exporting(IProgressState state, IEnumerable<IDataObject> exportableObjects)
        {
            // Full collections run before the stopwatch starts and again before GC.GetTotalMemory
            // is read. This keeps the traced time and memory figures from being skewed by garbage
            // left over from earlier work.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Stopwatch sw = new Stopwatch();
            sw.Start();

            state.ProgressHeaderText = "Экпортирование";

            List<IDataObject> destObjects = new List<IDataObject>();

            foreach (IDataObject dataObject in exportableObjects)
            {
                state.ProgressHeaderText = "Экпортирование: " + dataObject.Text;

                // Export returns null for objects held back by the product filter, so the returned
                // array can contain null entries.
                destObjects.Add(Export(dataObject, state));
                state.ProgressValue++;
            }

            sw.Stop();

            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Trace.WriteLine("DataBase Export Time:" + sw.Elapsed +
                            "; Memory:" + GC.GetTotalMemory(true) / 1024 + "KB");

            return destObjects.ToArray();
        }

        /// <summary>
        /// Returns null for null input, or for an object whose table is listed in
        /// AddIn.FiltredTables while its ProductCode differs from AddIn.ProductCode. Otherwise it
        /// shows the object's text and delegates to ExportInternal. Linked and referenced kit
        /// objects also pass through here, so the filter applies to them too.
        /// </summary>
        private IDataObject Export(IDataObject dataObject, IProgressState progressState)
        {
            if (dataObject == null)
                return null;

            IDataObject toExportDataObject = null;

            bool bExport = true;
            if (AddIn.FiltredTables.Contains(dataObject.DataTypedSource.Name) &&
                (dataObject as DataObject).ProductCode != AddIn.ProductCode)
                bExport = false;

            if (bExport)
            {
                if (progressState != null)
                    progressState.ProgressText = dataObject.Text;

                toExportDataObject = ExportInternal(dataObject, progressState);
            }

            return toExportDataObject;
        }

        /// <summary>
        /// Returns the receiver's counterpart of dataObject, creating it when IsExist finds none.
        /// The new row is registered in _exportingDict before any parent, child or list field is
        /// followed. A reference that leads back to this object therefore resolves to the
        /// half-filled copy instead of recursing forever.
        /// </summary>
        private IDataObject ExportInternal(IDataObject dataObject, IProgressState state)
        {
            IDataTypedSource destDataTypedSource = Receiver.DataTypedSources[dataObject.DataType];
            IDataObject destDataObject = null;


            // Updates in the receiver are suspended while fields are copied. They are restored in
            // finally, including on the early return for an existing object.
            Receiver.IsUpdatable = false;

            try
            {
                IDataObject existedDataObject = IsExist(dataObject);

                // An existing counterpart is returned as is: its fields are not overwritten and
                // its kit structure is not exported again.
                if (existedDataObject != null)
                    return existedDataObject;

                destDataObject = destDataTypedSource.AddNewDataObject();
                destDataTypedSource.AcceptChanges();

                _exportingDict.Add(dataObject, destDataObject);

                foreach (DataFieldPrimitive itemPrimitive in dataObject.DataType.DataFieldsPrimitive)
                {
                    if (itemPrimitive.IsReadOnly)
                        continue;

                    // Lazy-loaded fields are copied as raw SQL values through GetSqlValue and
                    // SetSqlValue instead of through the field accessor.
                    if (itemPrimitive.IsLazyLoad)
                    {
                        object value = dataObject.GetSqlValue(itemPrimitive.Name);
                        (destDataObject as DataObject).SetSqlValue(itemPrimitive.Name, value);
                        continue;
                    }

                    object val = itemPrimitive.GetValue(dataObject);

                    // A null source value is replaced by the field's declared default when it has
                    // one; otherwise null is written.
                    if (itemPrimitive.HasDefaulValue && val == null)
                        val = itemPrimitive.DefaultValue;

                    itemPrimitive.SetValue(destDataObject, val);
                }


                // Each non-virtual parent is exported recursively, and the copy points to the
                // receiver's counterpart, whether that was found by IsExist or newly created.
                // Virtual parents are not set on the copy.
                foreach (DataFieldParent parentItem in dataObject.DataType.DataFieldsParent)
                {
                    if (parentItem.IsVirtualParent)
                        continue;

                    IDataObject parent = parentItem.GetParentData(dataObject);
                    if (parent != null)
                    {
                        IDataObject exportParent = ExportInternal(parent, state);
                        parentItem.SetParentData(destDataObject, exportParent);
                    }
                }

                // Child collections are rebuilt element by element: each element is exported
                // recursively, and the resulting list of destination objects replaces the copy's
                // child value. Virtual children are skipped.
                foreach (DataFieldChild childItem in dataObject.DataType.DataFieldsChildren)
                {
                    if (childItem.IsVirtualChildren)
                        continue;

                    IList children = childItem.GetValue(dataObject) as IList;
                    List<IDataObject> exportChildren =
                        children.Cast<object>().Select(child => child as IDataObject).Select(
                            childDataObject => ExportInternal(childDataObject, state)).ToList();

                    childItem.SetValue(destDataObject, exportChildren);
                }

                // List fields are handled like children but without a virtual check, so every list
                // field is rebuilt from exported elements.
                foreach (DataFieldList listItem in dataObject.DataType.DataFieldsList)
                {
                    IList objectsFromList = listItem.GetValue(dataObject) as IList;

                    List<IDataObject> exportObjects =
                        objectsFromList.Cast<object>().Select(objFromList => objFromList as IDataObject).Select(
                            dataObjectFromList => ExportInternal(dataObjectFromList, state)).ToList();

                    listItem.SetValue(destDataObject, exportObjects);
                }

                // Relative file references are resolved against a folder named after the database
                // file. For example, source path data\main.gdb with value img\a.png gives
                // data\main\img\a.png, and the receiver's path yields the destination the same
                // way.
                foreach (DataFieldFileReference item in dataObject.DataType.DataFieldsFileReference)
                {
                    object val = item.GetValue(dataObject);

                    if (!(string.IsNullOrEmpty(val as string)) && !item.IsFixedPath)
                    {
                        string sourceDataBasePath = Path.Combine(Path.GetDirectoryName(dataObject.DataSource.Path),
                                                                  Path.GetFileNameWithoutExtension(
                                                                      dataObject.DataSource.Path));
                        string sourcePath = Path.Combine(sourceDataBasePath, val as string);

                        string destDataBasePath = Path.Combine(Path.GetDirectoryName(Receiver.Path),
                                                                Path.GetFileNameWithoutExtension(Receiver.Path));

                        string destPath = Path.Combine(destDataBasePath, val as string);

                        // The file is copied only when the source exists and the destination does
                        // not, so a file already at the destination is kept. The reference value
                        // itself is written to the copy in every case, including fixed paths and
                        // empty values.
                        if (File.Exists(sourcePath))
                        {
                            if (!Directory.Exists(Path.GetDirectoryName(destPath)))
                                Directory.CreateDirectory(Path.GetDirectoryName(destPath));

                            if (!File.Exists(destPath))
                                File.Copy(sourcePath, destPath, true);
                        }
                    }

                    item.SetValue(destDataObject, val);
                }
            }
            finally
            {
                Receiver.IsUpdatable = true;
            }


            // Kit payloads are handled once the receiver is updatable again. The kit tree is
            // copied into the destination's kit object, and if the type has a KitStructure field,
            // that field is set from the copied kit's Structure.
            DbKit dataObjectKit = dataObject.Object as DbKit;

            if (dataObjectKit != null)
            {
                DbKit destKit = destDataObject.Object as DbKit;

                ExportKitInternal(dataObjectKit, destKit, state);
                IDataFieldPrimitive kitStructureField = dataObject.DataType.DataFieldsPrimitive["KitStructure"];

                if (kitStructureField != null)
                    kitStructureField.SetValue(destDataObject, destKit.Structure);
            }

            return destDataObject;
        }

        /// <summary>
        /// Finds the receiver object that stands for dataObject. That is the object itself when it
        /// already belongs to the receiver, or the copy recorded in _exportingDict. Failing both,
        /// it is the first receiver row that matches all filterable primitive values and has the
        /// same parents. Rows already claimed as copies in this run are excluded, so two distinct
        /// source objects with equal values do not collapse into one destination.
        /// </summary>
        private IDataObject IsExist(IDataObject dataObject)
        {
            if (dataObject == null)
                return null;

            if (dataObject.DataSource == Receiver)
                return dataObject;

            if (_exportingDict.ContainsKey(dataObject))
                return _exportingDict[dataObject];

            DataTypedSource destDataTypedSource = (DataTypedSource) Receiver.DataTypedSources[dataObject.DataType];

            string filter = GetExistFilter(dataObject);

            List<IDataObject> objects = new List<IDataObject>();

            try
            {
                // A malformed filter makes Select throw. The error is logged with the filter text
                // and the candidate list stays empty, so the object is treated as new.
                DataRow[] rows = destDataTypedSource.DataTable.Select(filter);

                objects.AddRange(rows.OfType<DataObject.CustomDataRow>().Select(customRow => customRow.DataObject));
            }
            catch (Exception exc)
            {
                ExceptionLogger.Log(exc, "Filter = " + filter);
            }

            return objects.Where(obj => !_exportingDict.ContainsValue(obj)).Select(obj => new { obj, isExist = IsSameParents(dataObject, obj) }).Where(d => d.isExist).Select(d => d.obj).FirstOrDefault();
        }

        /// <summary>
        /// Checks each non-private parent reference. When the source has a parent, that parent's
        /// counterpart found by IsExist must be the very object the destination points to, and a
        /// source parent with no counterpart makes the result false. A null source parent imposes
        /// no condition, so an object with no such parents always matches. Because IsExist calls
        /// back here, the check walks up the whole parent chain.
        /// </summary>
        private bool IsSameParents(IDataObject sourceDataObj, IDataObject destDataObj)
        {
            bool result = true;
            foreach (DataFieldParent fieldParent in sourceDataObj.DataType.DataFieldsParent)
                if (!fieldParent.IsPrivateRef)
                {
                    IDataObject parentDataObj = fieldParent.GetParentData(sourceDataObj);

                    if (parentDataObj != null)
                    {
                        IDataObject existedDataObject = IsExist(parentDataObj);
                        if (existedDataObject != null)
                        {
                            IDataObject destParentDataObj = fieldParent.GetParentData(destDataObj);
                            if (existedDataObject != destParentDataObj)
                                result = false;
                        }
                        else
                            result = false;
                    }
                }
            return result;
        }

        /// <summary>
        /// Builds a DataTable.Select expression that joins field comparisons with AND, for example
        /// Name = 'O''Brien' AND Count = 3 AND Kind = 2. Lazy, read-only, KitStructure and Image
        /// fields and null value-type values are left out. Any exception is logged, and the filter
        /// built so far is returned.
        /// </summary>
        private static string GetExistFilter(IDataObject dataObject)
        {
            string filter = string.Empty;

            try
            {
                foreach (DataFieldPrimitive itemPrimitive in dataObject.DataType.DataFieldsPrimitive)
                {
                    if (itemPrimitive.IsLazyLoad || itemPrimitive.IsReadOnly || itemPrimitive.Name == "KitStructure")
                        continue;

                    object val = itemPrimitive.GetValue(dataObject);

                    if (itemPrimitive.PropertyType.IsEnum && val == null)
                        continue;
                    if (itemPrimitive.PropertyType.IsValueType && val == null)
                        continue;

                    if (itemPrimitive.PropertyType == typeof(Image))
                        continue;

                    if (filter.Length > 0)
                        filter += " AND ";

                    // Colors are compared as their ARGB value converted to a string, which is then
                    // quoted like a string field.
                    if (itemPrimitive.PropertyType == typeof(CwColor))
                        val = Converter.ToString(((CwColor)val).ToArgb());

                    if (itemPrimitive.PropertyType == typeof(string) || itemPrimitive.PropertyType == typeof(CwColor))
                    {
                        string value = val as string;
                        // Single quotes are doubled so the literal stays valid; a null string
                        // value is matched with IS NULL.
                        if (value == null)
                            filter += string.Format("{0} IS NULL", itemPrimitive.Name);
                        else
                            filter += string.Format("{0} = '{1}'", itemPrimitive.Name, value.Replace("'", "''"));
                    }
                    else
                    {
                        // Float and decimal values are written with a dot as the decimal
                        // separator, so 1.5 stays 1.5 even under a culture that uses a comma.
                        if (val is float || val is decimal)
                        {
                            NumberFormatInfo formatInfo = new NumberFormatInfo();
                            formatInfo.NumberDecimalSeparator = ".";

                            val = string.Format(formatInfo, "{0}", val);
                        }
                        

                        
                        if (val is double)
                        {
                            NumberFormatInfo formatInfo = new NumberFormatInfo();
                            formatInfo.NumberDecimalSeparator = ".";
                            // Double uses the general format with the same dot separator.
                            val = ((double)val).ToString("G", formatInfo);
                        }

                        // Dates are wrapped in # signs as date literals, written in invariant
                        // culture with seven fractional digits.
                        if (val is DateTime)
                            val = "#" + ((DateTime)val).ToString("yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "#";

                        // Enums are compared by their underlying integral value, so a member whose
                        // value is 2 gives Kind = 2.
                        if (val is Enum)
                            val = Convert.ChangeType(val, Enum.GetUnderlyingType(val.GetType()), CultureInfo.InvariantCulture);

                        filter += string.Format("{0} = {1}", itemPrimitive.Name, val);
                    }
                }
            }
            catch (Exception exc)
            {
                ExceptionLogger.Log(exc);
            }

            return filter;
        }

        /// <summary>
        /// Copies a kit item's own serializable properties and then its child items, recursing down
        /// the kit tree.
        /// </summary>
        private void ExportKitInternal(DbKitItem kit, DbKitItem newKitItem, IProgressState state)
        {
            ExportOwnStruct(kit, newKitItem, state);
            ExportChildren(kit, newKitItem, state);
        }

        /// <summary>
        /// Walks the public properties that carry a database-serializable attribute and acts on the
        /// first attribute's kind. Direct copies a writable value. Linked copies the value, then
        /// exports every row whose field equals it; the table and field come from companion members
        /// named after the property plus Table and Field, optionally narrowed by the method named
        /// plus Filter. Ref exports the object behind an IDbIdProvider and stores the copy's
        /// object.
        /// </summary>
        private void ExportOwnStruct(DbKitItem kit, DbKitItem newKitItem, IProgressState state)
        {
            Type kitType = kit.GetType();
            PropertyInfo[] pi = kitType.GetProperties();


            foreach (PropertyInfo propertyInfo in pi)
            {
                var attrArr = ReflectionHelper.GetDatabaseSerializableAttribute(propertyInfo);

                if (attrArr.Length == 0)
                    continue;

                switch (attrArr[0].PropertyType)
                {
                    case DbSerializablePropertyType.Direct:
                        {
                            // The continue statements here and in the Linked branch move on to the
                            // next property, not just out of the switch.
                            if (!propertyInfo.CanWrite)
                                continue;

                            object val = propertyInfo.GetValue(kit, null);

                            propertyInfo.SetValue(newKitItem, val, null);
                        }
                        break;
                    case DbSerializablePropertyType.Linked:
                        {
                            object val = propertyInfo.GetValue(kit, null);
                            if (propertyInfo.CanWrite)
                                propertyInfo.SetValue(newKitItem, val, null);

                            PropertyInfo tableInfo = ReflectionHelper.GetCachedProperty(kitType,
                                                                                  propertyInfo.Name + "Table");
                            if (tableInfo == null)
                                continue;

                            Type valueTableType = tableInfo.GetValue(kit, null) as Type;
                            if (valueTableType == null)
                                continue;

                            MethodInfo filterInfo = ReflectionHelper.GetCachedMethod(kitType, propertyInfo.Name + "Filter");

                            IDataTypedSource sourceDataTypedSource = kit.DataSource.DataTypedSources[valueTableType];

                            if (sourceDataTypedSource == null)
                                continue;

                            PropertyInfo fieldInfo = ReflectionHelper.GetCachedProperty(kitType, propertyInfo.Name + "Field");
                            if (fieldInfo == null)
                                continue;

                            string fieldName = fieldInfo.GetValue(kit, null) as string;

                            if (string.IsNullOrEmpty(fieldName))
                                continue;

                            foreach (IDataObject item in sourceDataTypedSource.DataObjects)
                            {
                                if (filterInfo != null)
                                    if (!(bool)filterInfo.Invoke(kit, new[] {item.Object}))
                                        continue;

                                object fieldValue =
                                    item.DataType.DataFieldsPrimitive[fieldName].GetValue(item);

                                // Export is called so that the matching row is found or created in
                                // the receiver. Its result is not needed, because the property
                                // already holds the plain value.
                                if (IsEqualValue(fieldValue, val))
                                    Export(item, state);
                            }
                        }
                        break;
                    case DbSerializablePropertyType.Ref:
                        {
                            IDbIdProvider val = propertyInfo.GetValue(kit, null) as IDbIdProvider;

                            if (val != null)
                            {
                                IDataTypedSource sourceDataTypedSource = kit.DataSource.DataTypedSources[val.GetType()];
                                if (sourceDataTypedSource != null)
                                {
                                    // The referenced row is looked up by DbId in the kit's own
                                    // source and exported. If Export returns null, for example for
                                    // a filtered product, the property on the new item is left
                                    // untouched.
                                    IDataObject sourceDataObject = sourceDataTypedSource.GetDataObject(val.DbId);
                                    if (sourceDataObject != null)
                                    {
                                        IDataObject destObject = Export(sourceDataObject, state);
                                        if (destObject != null)
                                            propertyInfo.SetValue(newKitItem, destObject.Object, null); 
                                    }
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Strings compare through StringUtils.IsEqualNoCase and everything else through
        /// object.Equals. Two nulls therefore count as equal, and a string never equals a
        /// non-string.
        /// </summary>
        private static bool IsEqualValue(object val1, object val2)
        {
            if (val1 is string && val2 is string)
                return StringUtils.IsEqualNoCase(val1 as string, val2 as string);

            return (Equals(val1, val2));

        }

        /// <summary>
        /// Rebuilds the child list only when the new item reports NeedLoadChildren. Existing
        /// children are cleared, and every DbKitItem child gets a fresh instance of its own type
        /// through its parameterless constructor; that instance is added before its content is
        /// exported. Children that are not DbKitItem are dropped.
        /// </summary>
        private void ExportChildren(DbKitItem kit, DbKitItem newKitItem, IProgressState state)
        {
            if (!newKitItem.NeedLoadChildren)
                return;

            newKitItem.Children.Clear();

            foreach (IItem item in kit.Children)
            {
                DbKitItem childKitItem = item as DbKitItem;
                if (childKitItem != null)
                {
                    DbKitItem newChildKitItem =  Activator.CreateInstance(childKitItem.GetType()) as DbKitItem;
                    if (newChildKitItem != null)
                    {
                        newKitItem.Children.Add(newChildKitItem);
                        ExportKitInternal(childKitItem, newChildKitItem, state);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a kit tree into dest without progress reporting. The throwaway exporter keeps its
        /// own _exportingDict, so separate calls share no mapping.
        /// </summary>
        public static void ExportKit(DbKitItem kit, DbKitItem newKitItem, IDataSource dest)
        {
            DataBaseExporter exporter = new DataBaseExporter(new IExportable[0], dest);

            exporter.ExportKitInternal(kit, newKitItem, null);
        }

        /// <summary>
        /// Exports one object, and everything it references, into destSource. Returns null when the
        /// object is null or held back by the product filter.
        /// </summary>
        public static IDataObject ExportDataObject(IDataObject kiOldDataObject, IDataSource destSource)
        {
            DataBaseExporter exporter = new DataBaseExporter(new IExportable[0], destSource);
            return exporter.Export(kiOldDataObject, null);
        }
    }
}
