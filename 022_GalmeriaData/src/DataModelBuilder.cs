/*
 * Builds the data model by registering attribute-driven handlers with an IReflector. Assemblies
 * marked as data assemblies become data assemblies, their marked types become data types, and
 * marked properties become primitive, parent, child, list or file-reference fields. Build only
 * attaches handlers, so it must be called before the reflector runs for any of them to fire. When
 * reflection finishes, types named by include attributes are copied into the including assembly,
 * and then every data type is post-processed: one main field is kept, old-name converters and
 * enums are set up, relation types are resolved, filter properties are propagated, and missing
 * parent or child counterparts are created as hidden virtual fields.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Galmeria.Reflection;
using Galmeria.Studio.Forms;
using Galmeria.Studio.Settings;

namespace Galmeria.Data
{
    public sealed class DataModelBuilder
    {
        private readonly IReflector _reflector;
        private readonly IDataModel _dataModel;
        /// <summary>
        /// Checked when reflection finishes; if any type is listed here, the finish handler throws
        /// an exception naming each type's assembly-qualified name.
        /// </summary>
        private List<Type> _dbKitsWithoutAttribute = new List<Type>();

        /// <summary>
        /// Include-attribute hits collected during one reflection pass. They are cleared when a
        /// pass starts and again after processing, so entries never carry over from one pass to the
        /// next.
        /// </summary>
        private readonly List<ReflectionEventArgs<Assembly>> _includeAttrs = new List<ReflectionEventArgs<Assembly>>();


        public DataModelBuilder(IReflector reflector, IDataModel dataModel)
        {
            _reflector = reflector;
            _dataModel = dataModel;
        }

        public void Build()
        {
            Initialize();
        }
        /// <summary>
        /// The data type reflection is attached to the data-assembly reflection, not to the include
        /// one, and the finish handler is subscribed last.
        /// </summary>
        private void Initialize()
        {
            _reflector.ReflectionStarted += ReflectorReflectionStarted;
            //Сборки данных
            IAssemblyReflection assemblyReflection = _reflector.AddAssemblyReflection();
            assemblyReflection.AttributeType = typeof(DataAssemblyAttribute);
            assemblyReflection.ReflectAction += AssemblyReflectionReflectAction;

            // A second, separate assembly reflection that only records assemblies carrying the
            // include attribute; no type reflection is added under it here.
            IAssemblyReflection includeAssembyReflection = _reflector.AddAssemblyReflection();
            includeAssembyReflection.AttributeType = typeof(DataAssembliesIncludeAttribute);
            includeAssembyReflection.ReflectAction += IncludeAssemblyReflectionReflectAction;

            //Типы данных
            ITypeReflection dataTypeReflection = assemblyReflection.AddTypeReflection();
            dataTypeReflection.AttributeType = typeof(DataTypeAttribute);
            dataTypeReflection.ReflectAction += DataTypeReflectionReflectAction;
            SubscribeDataTypeEvents(dataTypeReflection);
            _reflector.ReflectionFinished += ReflectorReflectionFinished;
        }

        private void ReflectorReflectionStarted(object sender, EventArgs e)
        {
            _includeAttrs.Clear();
        }

        /// <summary>
        /// Each property reflection matches one attribute type and produces one kind of field. The
        /// field reflection takes public static fields and is used to fill FN_ name constants.
        /// </summary>
        private void SubscribeDataTypeEvents(ITypeReflection typeReflection)
        {
            //Поля данных примитивы
            IPropertyReflection dataFieldPrimitiveReflection = typeReflection.AddPropertyReflection();
            dataFieldPrimitiveReflection.AttributeType = typeof(DataFieldPrimitiveAttribute);
            dataFieldPrimitiveReflection.ReflectAction += DataFieldPrimitiveReflectionReflectAction;
            //Поля данных Родители
            IPropertyReflection dataFieldParentReflection = typeReflection.AddPropertyReflection();
            dataFieldParentReflection.AttributeType = typeof(DataFieldParentAttribute);
            dataFieldParentReflection.ReflectAction += DataFieldParentReflectionReflectAction;
            //Поля данных Дети
            IPropertyReflection dataFieldChildReflection = typeReflection.AddPropertyReflection();
            dataFieldChildReflection.AttributeType = typeof(DataFieldChildAttribute);
            dataFieldChildReflection.ReflectAction += DataFieldChildReflectionReflectAction;
            //Списки
            IPropertyReflection dataFieldListReflection = typeReflection.AddPropertyReflection();
            dataFieldListReflection.AttributeType = typeof(DataFieldListAttribute);
            dataFieldListReflection.ReflectAction += DataFieldListReflectionReflectAction;
            //Ссылки на файлы
            IPropertyReflection dataFieldFileReference = typeReflection.AddPropertyReflection();
            dataFieldFileReference.AttributeType = typeof(DataFieldFileReferenceAttribute);
            dataFieldFileReference.ReflectAction += DataFieldFileReferenceReflectionReflectAction;
            
            IFieldReflection dataFieldReflection = typeReflection.AddFieldReflection();
            dataFieldReflection.Binding = BindingFlags.Public | BindingFlags.Static;
            dataFieldReflection.ReflectAction += FieldReflectionReflectAction;
        }

        /// <summary>
        /// Для доучёта свойств класса других сборок
        /// </summary>
        private void IncludeAssemblyReflectionReflectAction(object sender, ReflectionEventArgs<Assembly> e)
        {
            // Stored rather than processed now, because the included data types are only copied
            // once the whole pass has finished.
            _includeAttrs.Add(e);
        }
      
        /// <summary>
        /// The new field is returned through e.Item, which is how every handler here passes its
        /// descriptor back to the reflector.
        /// </summary>
        private static void DataFieldFileReferenceReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            ReflectionDataFieldFileReference drp = new ReflectionDataFieldFileReference();
            drp.FileNameFilter = ((DataFieldFileReferenceAttribute)e.Attribute).FileNameFilter;
            drp.FileEditor = ((DataFieldFileReferenceAttribute)e.Attribute).FileEditor;
            drp.FieldType = ((DataFieldFileReferenceAttribute)e.Attribute).FieldType;
            if (drp.FieldType == DataFieldFileReferenceType.Graph)
            {
                drp.TableItemsType = typeof(GraphPoint);
            }
            drp.TableItemsType = ((DataFieldFileReferenceAttribute)e.Attribute).TableItemsType;
            drp.GraphEditForm = typeof(GraphEditForm);
            drp.GraphEditForm = ((DataFieldFileReferenceAttribute)e.Attribute).GraphEditForm;
            drp.IsFixedPath = ((DataFieldFileReferenceAttribute)e.Attribute).IsFixedPath;
            drp.IsMainImage = ((DataFieldFileReferenceAttribute)e.Attribute).IsMainImage;
            e.Item = drp;
        }
        /// <summary>
        /// Fills public static string fields named FN_&lt;Property&gt; with that property's display
        /// name. Example: FN_Price looks up the property Price; if a primitive or parent attribute
        /// there has a Name that ResourceExtractor turns into non-empty text, that text is stored,
        /// otherwise the string "Price" is stored. When both attributes exist, the parent one wins.
        /// If the property is missing, a message box is shown instead of an exception being thrown.
        /// </summary>
        private static void FieldReflectionReflectAction(object sender, ReflectionEventArgs<FieldInfo> e)
        {
            if (e.ReflectionInfo.Name.StartsWith("FN_"))
            {
                // Strips the three-character FN_ prefix.
                string attributeName = e.ReflectionInfo.Name.Substring(3);
                System.Reflection.PropertyInfo propertyInfo = e.ReflectionInfo.ReflectedType.GetProperty(attributeName);
                if (propertyInfo != null)
                {
                    string attributeText = String.Empty;
                    // GetCustomAttributes(Type, bool) returns an array of the requested attribute
                    // type, so this cast yields a typed array that may be empty.
                    DataFieldPrimitiveAttribute[] primitiveAttibutes = propertyInfo.GetCustomAttributes(typeof(DataFieldPrimitiveAttribute), true) as DataFieldPrimitiveAttribute[];
                    if (primitiveAttibutes.Length > 0)
                    {
                        attributeText = ResourceExtractor.ExtractString(primitiveAttibutes[0].Name);
                    }
                    DataFieldParentAttribute[] parentAttibutes = propertyInfo.GetCustomAttributes(typeof(DataFieldParentAttribute), true) as DataFieldParentAttribute[];
                    if (parentAttibutes.Length > 0)
                    {
                        attributeText = ResourceExtractor.ExtractString(parentAttibutes[0].Name);
                    }
                    if (String.IsNullOrEmpty(attributeText))
                    {
                        attributeText = propertyInfo.Name;
                    }
                    // The target is null because the field is static.
                    e.ReflectionInfo.SetValue(null, attributeText);
                }
                else
                {
                    GalvaRio.Utils.MessageBox.Show(("Свойство " + attributeName + " отсутствует!"));
                }
            }
        }

        /// <summary>
        /// For each include attribute, copies every data type from the assembly of each listed type
        /// into the including assembly, skipping any name the including assembly already has.
        /// Copy() is added rather than the original instance. Pairs where either assembly is not
        /// registered in the data model are skipped.
        /// </summary>
        private void ProcessIncludeAssemblies()
        {
            DataAssembliesIncludeAttribute attr;
            IDataAssembly assembly, includedAssembly;
            foreach (ReflectionEventArgs<Assembly> reflectionEventArgs in _includeAttrs)
            {
                attr = reflectionEventArgs.Attribute as DataAssembliesIncludeAttribute;
                if (attr != null)
                {
                    assembly = _dataModel.DataAssemblies[reflectionEventArgs.ReflectionInfo];
                    foreach (Type t in attr.TypesForAssembly)
                    {
                        includedAssembly = _dataModel.DataAssemblies[t.Assembly];
                        if (includedAssembly != null && assembly != null)
                        {
                            foreach (IDataType dataType in includedAssembly.DataTypes)
                            {
                                if (assembly.DataTypes[dataType.Name] == null)
                                {
                                    assembly.DataTypes.Add(dataType.Copy() as IDataType);
                                }
                            }
                        }
                    }

                }
            }
            _includeAttrs.Clear();
        }
        #region reflectorEvents
        /// <summary>
        /// Runs once per finished reflection pass, after all handlers have produced their
        /// descriptors, so relation types can be resolved against complete type lists.
        /// </summary>
        private void ReflectorReflectionFinished(object sender, EventArgs e)
        {
            // Comes first so that included types are post-processed together with the assembly's
            // own types below.
            ProcessIncludeAssemblies();

            foreach (DataAssembly dataAssembly in _dataModel.DataAssemblies)
            {
                foreach (DataType dataType in dataAssembly.DataTypes)
                {
                    // Leaves at most one field per type marked Main.
                    CheckMainDataField(dataType);
                    foreach (DataField dataField in dataType.DataFields)
                    {
                        // Each old-name attribute on a field registers a converter keyed by the
                        // attribute's concrete type; this cast requires the model to be the
                        // concrete DataModel.
                        foreach (DataOldFieldNameAttributeBase item in (DataOldFieldNameAttributeBase[])dataField.GetCustomAttributes(typeof(DataOldFieldNameAttributeBase), true)) {
                            ((DataModel)_dataModel).AddOldFieldConverter(item.GetType(), dataField, item);
                        }
                    }

                    foreach (ReflectionDataFieldPrimitive field in dataType.DataFieldsPrimitive)
                    {
                        if (field.TypeOfField == DataFieldPrimitive.PrimitiveType.Enum)
                        {
                            field.BuildEnum();
                        }
                    }



                    foreach (ReflectionDataFieldParent fieldParent in dataType.DataFieldsParent)
                    {
                        // Relation types are resolved only within the same data assembly, so a
                        // field type that lives in another assembly and was not copied in gives
                        // null.
                        fieldParent.RelationType = GetType(fieldParent.FieldType, dataAssembly);
                        // Uses the RelationType set on the line above, which BuildFilterProperties
                        // walks.
                        BuildFilterProperties(dataType.Type, fieldParent);
                    }
                    foreach (ReflectionDataFieldChild fieldChildren in dataType.DataFieldsChildren)
                    {
                        fieldChildren.RelationType = GetType(fieldChildren.FieldType, dataAssembly);
                    }
                    foreach (ReflectionDataFieldList fieldList in dataType.DataFieldsList)
                    {
                        fieldList.RelationType = GetType(fieldList.FieldType, dataAssembly);
                    }
                }
                // Runs after all types of the assembly have their relations resolved, because it
                // follows RelationType from type to type.
                CheckParentChildRelation(dataAssembly);
            }
            // This check runs after every assembly has been post-processed, so a failure here does
            // not undo that work.
            if (_dbKitsWithoutAttribute.Count > 0)
            {
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.AppendLine("У следующих наследников класса 'DbKitItem' отсутствует аттрибут 'ItemSerializableAttribute': ");
                foreach (Type type in _dbKitsWithoutAttribute)
                {
                    strBuilder.AppendLine(type.AssemblyQualifiedName);
                }
                Exception ex = new Exception(strBuilder.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Copies the parent type's filter properties onto the owning type, wrapping each in a
        /// DataFieldParentFilter that records the parent field. It first recurses through the
        /// parent's own parent fields, so for a chain A→B→C, A receives B's filters and C's filters
        /// (C's wrapped through B's field). It returns at once when the parent field does not allow
        /// filtering.
        /// </summary>
        private void BuildFilterProperties(Type type, ReflectionDataFieldParent dataParentField)
        {
            if (!dataParentField.AllowFilter)
            {
                return;
            }
            foreach (ReflectionDataFieldParent reflectionTypeParentField in dataParentField.RelationType.DataFieldsParent)
            {
                BuildFilterProperties(dataParentField.RelationType.Type, reflectionTypeParentField);
            }
            List<DataFieldFilter> props = DataFieldFilterCache.GetFilterProps(dataParentField.RelationType.Type);
            foreach (DataFieldFilter prop in props)
            {
                DataFieldParentFilter field = new DataFieldParentFilter(dataParentField, prop);
                DataFieldFilterCache.AddFilterProp(type, field);
            }
        }

        /// <summary>
        /// Makes every parent/child relation two-sided within the assembly. If a child field names
        /// a relation field that is missing on the child type, a hidden virtual parent field is
        /// created there. If a parent field has no child field pointing back, a hidden virtual
        /// child field named &lt;Parent&gt;Children is added to the parent's type; for example,
        /// Order's parent field Customer gives Customer a CustomerChildren field.
        /// </summary>
        private void CheckParentChildRelation(DataAssembly assembly)
        {
            StringBuilder strBuilder;
            foreach (DataType dataType in assembly.DataTypes)
            {
                foreach (ReflectionDataFieldChild fieldChildren in dataType.DataFieldsChildren)
                {
                    if (fieldChildren.RelationType.DataFieldsParent[fieldChildren.RelationField] == null)
                    {
                        CreateParentField(fieldChildren.RelationType, fieldChildren.RelationField, fieldChildren.DataType);
                    }
                }

                foreach (IDataFieldParent dataFieldParent in dataType.DataFieldsParent)
                {
                    bool isParentChildRel = false;
                    // Errors while looking for the matching child are logged with the type and
                    // field names instead of being thrown.
                    try
                    {
                        foreach (ReflectionDataFieldChild dataFieldChildren in dataFieldParent.RelationType.DataFieldsChildren)
                        {
                            // The object casts force a reference comparison, so no operator
                            // overload on the types is used.
                            if (dataFieldChildren.RelationField == dataFieldParent.Name && (object)dataFieldChildren.RelationType == (object)dataType)
                            {
                                isParentChildRel = true;
                                break;
                            }
                        }
                    }
                    catch (Exception tEx)
                    {
                        strBuilder = new StringBuilder();
                        strBuilder.AppendLine(string.Format("dataType.Name: {0}", dataType.Name));
                        strBuilder.AppendLine(string.Format("dataFieldParent.Name: {0}", dataFieldParent.Name));
                        Studio.Utils.ExceptionLogger.Log(tEx, strBuilder.ToString());
                    }

                    if (!isParentChildRel)
                    {
                        ReflectionDataFieldChild drp = new ReflectionDataFieldChild();
                        drp.IsVirtualChildren = true;
                        drp.Name = string.Format("{0}Children", dataFieldParent.Name);
                        drp.Text = string.Format("{0}Children", dataFieldParent.Name);
                        dataFieldParent.RelationType.DataFields.Add(drp);
                        drp.FieldType = dataType.Type;
                        drp.RelationType = dataType;
                        drp.RelationField = dataFieldParent.Name;
                        drp.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a hidden virtual parent field on the child type, named after the relation field
        /// and pointing back to the owning type.
        /// </summary>
        private void CreateParentField(IDataType parentType, string relationField, IDataType relationType)
        {
            ReflectionDataFieldParent drp = new ReflectionDataFieldParent();
            drp.IsVirtualParent = true;
            drp.Name = relationField;
            drp.Text = relationField;
            parentType.DataFields.Add(drp);
            drp.FieldType = relationType.Type;
            drp.RelationType = relationType;
            drp.Visible = false;
        }
        
        /// <summary>
        /// Keeps Main only on the main-flagged field declared closest to the type itself, where
        /// distance counts BaseType steps from dataType.Type to the field's declaring type.
        /// Example: class B : A, with a Main field in each; B's field has distance 0 and A's has
        /// distance 1, so A's field loses Main. On equal distance, the first field seen keeps it.
        /// </summary>
        private void CheckMainDataField(DataType dataType)
        {
            DataFieldPrimitive minField = null;
            int minDist = Int32.MaxValue;
            foreach (DataFieldPrimitive field in dataType.DataFieldsPrimitive)
            {
                if (field.Main)
                {
                    int dist = 0;
                    Type t = dataType.Type;
                    // If the declaring type is never reached, dist ends as the length of the whole
                    // base chain.
                    while (t != null)
                    {
                        if (t == (field as ReflectionDataFieldPrimitive).Object.DeclaringType)
                        {
                            break;
                        }
                        t = t.BaseType;
                        dist += 1;
                    }

                    if (dist < minDist)
                    {
                        if (minField != null)
                        {
                            minField.Main = false;
                        }
                        minDist = dist;
                        minField = field;
                    }
                    else
                    {
                        field.Main = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Linear search by the reflected Type; a null input or no match returns null.
        /// </summary>
        private DataType GetType(Type type, DataAssembly assembly)
        {
            if (type == null)
            {
                return null;
            }
            foreach (ReflectionDataType dataType in assembly.DataTypes)
            {
                if (dataType.Object == type)
                {
                    return dataType;
                }
            }
            return null;
        }

        #endregion
        /// <summary>
        /// Создание поля-списка класса.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataFieldListReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            ReflectionDataFieldList drp = new ReflectionDataFieldList();
            drp.FieldType = ((DataFieldListAttribute)e.Attribute).RelationType;
            drp.IsOrdered = ((DataFieldListAttribute)e.Attribute).IsOrdered;
            // Without an explicit relation type, the element type is taken from a List<T>
            // property; any other property type leaves FieldType null.
            if (drp.FieldType == null)
            {
                Type type = e.ReflectionInfo.PropertyType;
                drp.FieldType = GetRelationType(type);
            }
            e.Item = drp;
        }

        private void DataFieldChildReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            DataFieldChildAttribute attr = (DataFieldChildAttribute)e.Attribute;
            ReflectionDataFieldChild drp = new ReflectionDataFieldChild();
            drp.FieldType = attr.RelationType;
            drp.RelationField = attr.RelationField;
            drp.IsPrivateRef = attr.IsPrivateRef;
            drp.IsOrdered = attr.IsOrdered;
            // Uses the same inference as list fields: List<Item> gives Item.
            if (drp.FieldType == null)
            {
                Type type = e.ReflectionInfo.PropertyType;
                drp.FieldType = GetRelationType(type);
            }
            e.Item = drp;
        }

        private void DataFieldParentReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            ReflectionDataFieldParent drp = new ReflectionDataFieldParent();
            DataFieldParentAttribute dataFieldParentAttribute = (DataFieldParentAttribute)e.Attribute;

            drp.FieldType = dataFieldParentAttribute.RelationType;
            drp.IsPrivateRef = dataFieldParentAttribute.IsPrivateRef;
            // Unlike child and list fields, a parent field falls back to the property's own type,
            // not to an element type.
            if (drp.FieldType == null)
            {
                drp.FieldType = e.ReflectionInfo.PropertyType;
            }
            e.Item = drp;
            drp.AllowFilter = dataFieldParentAttribute.AllowFilter;
            drp.HasOwnFilter = dataFieldParentAttribute.HasOwnFilter;
            drp.MainImage = dataFieldParentAttribute.MainImage;
        }

        private void DataFieldPrimitiveReflectionReflectAction(object sender, ReflectionEventArgs<PropertyInfo> e)
        {
            ReflectionDataFieldPrimitive  drp = new ReflectionDataFieldPrimitive();
            DataFieldPrimitiveAttribute dataFieldPrimitiveAttribute = (DataFieldPrimitiveAttribute)e.Attribute;

            // Main is only ever set to true here, so a false attribute value leaves the
            // descriptor's default.
            if (dataFieldPrimitiveAttribute.Main)
            {
                drp.Main  = dataFieldPrimitiveAttribute.Main;
            }
            drp.IsLazyLoad = dataFieldPrimitiveAttribute.LazyLoad;
            drp.MainImage = dataFieldPrimitiveAttribute.MainImage;

            if (dataFieldPrimitiveAttribute.DefaultValue != null)
            {
                if (dataFieldPrimitiveAttribute.DefaultValue.GetType().IsEnum)
                {
                    // Enums whose type name ends with _Enum are stored as their resource text
                    // rather than as the enum value.
                    if (dataFieldPrimitiveAttribute.DefaultValue.GetType().Name.EndsWith("_Enum"))
                    {
                        drp.DefaultValue = ResourceExtractor.ExtractString(dataFieldPrimitiveAttribute.DefaultValue);
                    }
                    else
                    {
                        drp.DefaultValue = dataFieldPrimitiveAttribute.DefaultValue;
                    }
                }
                else
                {
                    drp.DefaultValue = dataFieldPrimitiveAttribute.DefaultValue;
                }
            }
            drp.MaxLength = dataFieldPrimitiveAttribute.MaxLength;
            e.Item = drp;
            // Filterable primitives are registered under the property's declaring type, which is
            // the key BuildFilterProperties later reads through RelationType.Type.
            if (dataFieldPrimitiveAttribute.AllowFilter)
            {
                DataFieldFilter dataFieldFilter = new DataFieldFilter(drp);

                DataFieldFilterCache.AddFilterProp(e.ReflectionInfo.DeclaringType, dataFieldFilter);
            }
        }
        /// <summary>
        /// Развешивание событий на поля типов.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataTypeReflectionReflectAction(object sender, ReflectionEventArgs<Type> e)
        {
            DataTypeAttribute attribute = (e.Attribute as DataTypeAttribute);
            ReflectionDataType dataType = new ReflectionDataType
                                              {
                                                  Visible = attribute.Visible,
                                                  IsMergeCategory = attribute.IsMergeCategory,
                                                  IsSorted = attribute.IsSorted,
                                                  MenuProvider = attribute.MenuProvider,
                                                  IsObsolete = attribute.IsObsolete,
                                                  Initializator = attribute.Initializator,
                                                  PreFilterType = attribute.PreFilter
                                              };
            e.Item = dataType;
            
            // Converter attributes are read including inherited ones, and only those with a
            // non-null DbConverter are kept; the model is told only when at least one remains.
            DbConverterAttribute[] converters = (DbConverterAttribute[])e.ReflectionInfo.GetCustomAttributes(typeof(DbConverterAttribute), true);
            List<IDbConverter> objConv = new List<IDbConverter>();
            for (int i = 0; i < converters.Length; i++)
            {
                if (converters[i].DbConverter != null)
                {
                    objConv.Add(converters[i].DbConverter);
                }
            }
            if (objConv.Count > 0)
            {
                _dataModel.AddConverters(dataType, objConv);
            }
        }

        /// <summary>
        /// The new descriptor is added to the model only when the model has no entry for this
        /// Assembly yet, but e.Item is set either way.
        /// </summary>
        private void AssemblyReflectionReflectAction(object sender, ReflectionEventArgs<Assembly> e)
        {
            DataAssemblyAttribute attribute = (e.Attribute as DataAssemblyAttribute);
            ReflectionDataAssembly dataAssembly = new ReflectionDataAssembly();
            dataAssembly.Visible = attribute.Visible;
            e.Item = dataAssembly;
            if (_dataModel.DataAssemblies[e.ReflectionInfo] == null)
            {
                _dataModel.DataAssemblies.Add(dataAssembly);
            }
        }

        /// <summary>
        /// Only List&lt;T&gt; itself is recognised; arrays, other collections and subclasses of
        /// List&lt;T&gt; give null.
        /// </summary>
        private static Type GetRelationType(Type propType)
        {
            if (propType.IsGenericType && propType.GetGenericTypeDefinition() == typeof(List<>))
            {
                return propType.GetGenericArguments()[0];
            }
            return null;
        }
    }
}
