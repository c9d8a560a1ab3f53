/*
 * Provides a modal editor for data fields that hold a file reference: it works out which folder
 * the referenced file lives in, then either edits a table or graph file in place or lets the user
 * pick a file to bring into that folder. Both EditValue overloads find the owning IDataObject and
 * look up its DataFieldFileReference by property name. They take the folder either from a
 * reflected GetPath method on the wrapped object or from a folder beside the data source file,
 * named after that file. Table and Graph fields are loaded through TableFile, shown in the form
 * that SelectEditForm picks, and saved back only on OK. Other field types go through an
 * OpenFileDialog. Exceptions are logged, and the value as it stands at that point is returned.
 */
namespace Galmeria.Data
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    using Galmeria.Kit;
    using Galmeria.Studio;
    using Galmeria.Studio.Forms;
    using Galmeria.Studio.Utils;

    /// <summary>
    /// 数据库中文件引用的类型编辑器[反射机制]
    /// </summary>
    public class DbFileReferenceEditor : UITypeEditor, IModalEditor
    {
        #region  override UITypeEditor methods

        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="context">The ITypeDescriptorContext</param>
        /// <param name="provider">The IServiceProvider</param>
        /// <param name="value">The Object to edit</param>
        /// <returns>编辑后数据</returns>

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                var instance = context.Instance;

                // A custom descriptor wrapper is unwrapped with GetPropertyOwner, so the later
                // casts act on the object that really owns the edited property.
                if (instance is ICustomTypeDescriptor)
                {
                    instance = (instance as ICustomTypeDescriptor).GetPropertyOwner(context.PropertyDescriptor);
                }

                var instanceAsList = instance as IList;

                // When several objects are selected, the instance is a list. Only the first
                // element's owner is used to resolve the field and the folder.
                if (instanceAsList != null && instanceAsList.Count > 0)
                {
                    instance = (instanceAsList[0] as ICustomTypeDescriptor).GetPropertyOwner(context.PropertyDescriptor);
                }

                var dataObjectAsIDataObject = instance as IDataObject;
                // The field is looked up by the property descriptor's Name, so the property name
                // must match the key of the data field.
                var dataFieldFileRef =
                    dataObjectAsIDataObject.DataType.DataFields[context.PropertyDescriptor.Name] as
                    DataFieldFileReference;

                // This stays empty when the field is not fixed-path and the data source has no
                // path; nothing is edited then and value comes back unchanged. For example, a
                // source path of D:\data\game.db gives the folder D:\data\game.
                var fileReferenceFolderPath = string.Empty;

                // Fixed-path fields ask the wrapped object for their folder. Reflection finds a
                // public method named GetPath plus the property name, such as GetPathIcon for a
                // property Icon, and invokes it with no arguments, casting the result to string.
                if (dataFieldFileRef.IsFixedPath)
                {
                    var dataObject = instance as DataObject;
                    var objectInstance = dataObject.Object;
                    var methodInfo = objectInstance.GetType()
                                               .GetMethod(string.Format(
                                                   "GetPath{0}",
                                                   context.PropertyDescriptor.Name));
                    fileReferenceFolderPath = (string)methodInfo.Invoke(objectInstance, null);
                }
                else if (!string.IsNullOrEmpty(dataObjectAsIDataObject.DataSource.Path))
                {
                    //与数据库同名附属文件夹路径
                    fileReferenceFolderPath = Path.Combine(
                        Path.GetDirectoryName(dataObjectAsIDataObject.DataSource.Path),
                        Path.GetFileNameWithoutExtension(dataObjectAsIDataObject.DataSource.Path));
                }

                if (!string.IsNullOrEmpty(fileReferenceFolderPath))
                {
                    // The folder is created up front, so TableFile.Save and File.Copy have a
                    // target and the dialog's InitialDirectory exists.
                    if (!Directory.Exists(fileReferenceFolderPath))
                    {
                        Directory.CreateDirectory(fileReferenceFolderPath);
                    }

                    if (dataFieldFileRef.FieldType == DataFieldFileReferenceType.Table
                        || dataFieldFileRef.FieldType == DataFieldFileReferenceType.Graph)
                    {
                        //文件名
                        if (string.IsNullOrEmpty(value as string))
                        {
                            // This builds a default relative name when none is stored. With type
                            // Monster, field Drops and Id 12 it gives Monster\Drops\Drops-12, and
                            // the switch then appends .table or .graph. Because value is replaced
                            // before any form opens, the generated name is returned even if the
                            // user cancels.
                            value = string.Format(
                                "{0}\\{1}\\{1}-{2}",
                                dataObjectAsIDataObject.DataType.Name,
                                dataFieldFileRef.Name,
                                dataObjectAsIDataObject.Id);

                            switch (dataFieldFileRef.FieldType)
                            {
                                case DataFieldFileReferenceType.Table:
                                    value = ((string)value) + ".table";
                                    break;
                                case DataFieldFileReferenceType.Graph:
                                    value = ((string)value) + ".graph";
                                    break;
                            }
                        }

                        var fileFullName = Path.Combine(fileReferenceFolderPath, value as string);

                        // The items are loaded as a list of TableItemsType. The edit form changes
                        // this same list object, and that list is what gets saved afterwards.
                        var items = TableFile.Open(dataFieldFileRef.TableItemsType, fileFullName);

                        //编辑界面
                        using (var form = SelectEditForm(dataFieldFileRef, items))
                        {
                            // This appends the field's display Text and the relative file name to
                            // the form's own title, for example ":
                            // "Loot"(Monster\Drops\Drops-12.table)".
                            form.Text = form.Text + string.Format(": \"{0}\"({1})", dataFieldFileRef.Text, value);

                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                // The file is written only on OK. On cancel, the in-memory changes
                                // are dropped and the file keeps whatever it held before.
                                TableFile.Save(dataFieldFileRef.TableItemsType, items, fileFullName);
                            }
                        }
                    }
                    else
                    {
                        using (var dlg = new OpenFileDialog())
                        {
                            dlg.Multiselect = false;

                            // A filter with no '|' is a bare pattern, so it is doubled to make the
                            // description|pattern pair the dialog expects. For example, "*.png"
                            // becomes "*.png|*.png".
                            if (dataFieldFileRef.FileNameFilter.IndexOf("|") < 0)
                            {
                                dlg.Filter = dataFieldFileRef.FileNameFilter + "|" + dataFieldFileRef.FileNameFilter;
                            }
                            else
                            {
                                dlg.Filter = dataFieldFileRef.FileNameFilter;
                            }

                            // Built-in filters apply only when no filter is configured. Image gets
                            // BMP/JPG/GIF plus all files, Default gets all files, and other types
                            // keep the filter set above.
                            if (string.IsNullOrEmpty(dataFieldFileRef.FileNameFilter))
                            {
                                switch (dataFieldFileRef.FieldType)
                                {
                                    case DataFieldFileReferenceType.Image:
                                        dlg.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                                        break;
                                    case DataFieldFileReferenceType.Default:
                                        dlg.Filter = "*.*|*.*";
                                        break;
                                }
                            }

                            dlg.InitialDirectory = fileReferenceFolderPath;

                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                // Only the bare file name is stored, so the reference is resolved
                                // against the reference folder.
                                value = Path.GetFileName(dlg.FileName);

                                // Both paths go through GetFullPath and are lowercased, which
                                // makes the prefix test case-insensitive. For example,
                                // D:\Data\Game\a.png counts as inside d:\data\game.
                                fileReferenceFolderPath = Path.GetFullPath(fileReferenceFolderPath).ToLower();

                                string fullPath = Path.GetFullPath(dlg.FileName).ToLower();
                                // The file is copied only when it sits outside the reference
                                // folder and no file of the same name is already there. If one
                                // exists, nothing is copied and the stored name points at the
                                // existing file.
                                if (!fullPath.StartsWith(fileReferenceFolderPath)
                                    && !File.Exists(Path.Combine(fileReferenceFolderPath, value as string)))
                                {
                                    //当选择文件的位置不是参照文件夹的时候(防止覆盖自身)
                                    File.Copy(
                                        dlg.FileName,
                                        Path.Combine(fileReferenceFolderPath, value as string));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged instead of thrown, so the caller always gets a value back.
                // That value may be a generated name even though nothing was saved.
                ExceptionLogger.Log(ex);
            }

            return value;
        }

        /// <summary>
        /// This picks the edit form for a table or graph field and fills it with the loaded list.
        /// The caller owns the returned form and disposes it.
        /// </summary>
        private Form SelectEditForm(DataFieldFileReference dataFieldFileRef, IList list)
        {
            Form editForm;
            if (dataFieldFileRef.FieldType == DataFieldFileReferenceType.Graph)
            {
                // Graph fields create the form type held in GraphEditForm through Activator. That
                // type needs a public parameterless constructor and must derive from GraphEditForm
                // for SetData to be reached.
                editForm = Activator.CreateInstance(dataFieldFileRef.GraphEditForm) as Form;
                (editForm as GraphEditForm).SetData(list);
            }
            else
            {
                // All other fields, in practice Table, use the generic table editor, which is told
                // the item type so it can handle the list's entries.
                editForm = new TableFileEditorForm();
                (editForm as TableFileEditorForm).SetData(dataFieldFileRef.TableItemsType, list);
            }

            return editForm;
        }

        /// <summary>
        /// 编辑风格
        /// </summary>
        /// <param name="context">The ITypeDescriptorContext</param>
        /// <returns>编辑风格</returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that opens EditValue.
            return UITypeEditorEditStyle.Modal;
        }

        #endregion

        #region IModalEditor Members

        /// <summary>
        /// 编辑统一接口
        /// </summary>
        /// <param name="customTypeDescriptor">任意值-编辑器所属于的对象</param>
        /// <param name="propertyDescriptor">任意值-编辑的对象属性</param>
        /// <param name="value">要编辑的值</param>
        /// <returns>编辑后的值</returns>
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor, PropertyDescriptor propertyDescriptor, object value)
        {
            // This follows the same steps as the grid override, but it receives the owner and
            // property directly. There is no list unwrapping here, so the descriptor passed in
            // must resolve to a single IDataObject.
            try
            {
                object instance = customTypeDescriptor;

                if (instance is ICustomTypeDescriptor)
                {
                    instance = (instance as ICustomTypeDescriptor).GetPropertyOwner(propertyDescriptor);
                }

                var dataObjectAsIDataObject = instance as IDataObject;
                var dataFieldFileRef =
                    dataObjectAsIDataObject.DataType.DataFields[propertyDescriptor.Name] as
                    DataFieldFileReference;

                var fileReferenceFolderPath = string.Empty;

                if (dataFieldFileRef.IsFixedPath)
                {
                    var dataObject = instance as DataObject;
                    var objectInstance = dataObject.Object;
                    var methodInfo = objectInstance.GetType()
                                               .GetMethod(string.Format(
                                                   "GetPath{0}",
                                                   propertyDescriptor.Name));
                    // The folder method is found with GetMethod's default lookup, so it must be
                    // public, and its result is cast to string.
                    fileReferenceFolderPath = (string)methodInfo.Invoke(objectInstance, null);
                }
                else if (!string.IsNullOrEmpty(dataObjectAsIDataObject.DataSource.Path))
                {
                    //与数据库同名附属文件夹路径
                    fileReferenceFolderPath = Path.Combine(
                        Path.GetDirectoryName(dataObjectAsIDataObject.DataSource.Path),
                        Path.GetFileNameWithoutExtension(dataObjectAsIDataObject.DataSource.Path));
                }

                if (!string.IsNullOrEmpty(fileReferenceFolderPath))
                {
                    if (!Directory.Exists(fileReferenceFolderPath))
                    {
                        Directory.CreateDirectory(fileReferenceFolderPath);
                    }

                    if (dataFieldFileRef.FieldType == DataFieldFileReferenceType.Table
                        || dataFieldFileRef.FieldType == DataFieldFileReferenceType.Graph)
                    {
                        //文件名
                        if (string.IsNullOrEmpty(value as string))
                        {
                            // The default name rule is the same as above, for example
                            // Monster\Drops\Drops-12.table, and it is returned even when the form
                            // is cancelled.
                            value = string.Format(
                                "{0}\\{1}\\{1}-{2}",
                                dataObjectAsIDataObject.DataType.Name,
                                dataFieldFileRef.Name,
                                dataObjectAsIDataObject.Id);

                            switch (dataFieldFileRef.FieldType)
                            {
                                case DataFieldFileReferenceType.Table:
                                    value = ((string)value) + ".table";
                                    break;
                                case DataFieldFileReferenceType.Graph:
                                    value = ((string)value) + ".graph";
                                    break;
                            }
                        }

                        var fileFullName = Path.Combine(fileReferenceFolderPath, value as string);

                        var items = TableFile.Open(dataFieldFileRef.TableItemsType, fileFullName);

                        //编辑界面
                        using (var form = SelectEditForm(dataFieldFileRef, items))
                        {
                            form.Text = form.Text + string.Format(": \"{0}\"({1})", dataFieldFileRef.Text, value);

                            if (form.ShowDialog() == DialogResult.OK)
                            {
                                // The same list instance the form edited is saved, and only after
                                // OK.
                                TableFile.Save(dataFieldFileRef.TableItemsType, items, fileFullName);
                            }
                        }
                    }
                    else
                    {
                        using (var dlg = new OpenFileDialog())
                        {
                            dlg.Multiselect = false;

                            if (dataFieldFileRef.FileNameFilter.IndexOf("|") < 0)
                            {
                                // A bare pattern is doubled into a description|pattern pair, as in
                                // the grid overload.
                                dlg.Filter = dataFieldFileRef.FileNameFilter + "|" + dataFieldFileRef.FileNameFilter;
                            }
                            else
                            {
                                dlg.Filter = dataFieldFileRef.FileNameFilter;
                            }

                            if (string.IsNullOrEmpty(dataFieldFileRef.FileNameFilter))
                            {
                                switch (dataFieldFileRef.FieldType)
                                {
                                    case DataFieldFileReferenceType.Image:
                                        dlg.Filter = "Image Files(*.BMP;*.JPG;*.GIF)|*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                                        break;
                                    case DataFieldFileReferenceType.Default:
                                        dlg.Filter = "*.*|*.*";
                                        break;
                                }
                            }

                            dlg.InitialDirectory = fileReferenceFolderPath;

                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                // Only the file name is kept, relative to the reference folder.
                                value = Path.GetFileName(dlg.FileName);

                                fileReferenceFolderPath = Path.GetFullPath(fileReferenceFolderPath).ToLower();

                                string fullPath = Path.GetFullPath(dlg.FileName).ToLower();
                                // This is a case-insensitive prefix test on full paths. A file
                                // outside the folder is copied in unless a file of that name
                                // already exists there.
                                if (!fullPath.StartsWith(fileReferenceFolderPath)
                                    && !File.Exists(Path.Combine(fileReferenceFolderPath, value as string)))
                                {
                                    //当选择文件的位置不是参照文件夹的时候(防止覆盖自身)
                                    File.Copy(
                                        dlg.FileName,
                                        Path.Combine(fileReferenceFolderPath, value as string));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, and value is returned as it stood when the
                // failure happened.
                ExceptionLogger.Log(ex);
            }

            return value;
        }

        #endregion
    }
}
