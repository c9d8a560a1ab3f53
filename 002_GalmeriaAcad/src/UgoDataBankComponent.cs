/*
 * Installs the types marked with UgoTypeAttribute from an assembly. For each type it walks the
 * UgoProperty properties and gives each a storage type code, and it installs nested UGO types
 * recursively. It emits creator and accessor types and records a UgoTypeInfo keyed by the type's
 * short name. Field descriptions are registered with DataReg under the attribute's version, and
 * types with a positive id go to UgoTypes. Lookups then scan this table by Type, id or display
 * text. A separate list holds type ids excluded from the UGO base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Reflection;
using Galmeria.Acad.Emit;
using Galmeria.ModuleBase;
using Galmeria.Platform.ModuleBase;
using Galmeria.Reflection;

namespace Galmeria.Acad
{
	public class UgoDataBankComponent : CwComponent
	{
		/// <summary>
		/// Keyed by Type.Name, so two types with the same short name in different namespaces share
		/// one key, and the later one is skipped.
		/// </summary>
		[NotCheckedFieldOrPropCwComponent]
        private readonly SortedDictionary<string, UgoTypeInfo> _typeTable = new SortedDictionary<string, UgoTypeInfo>();

        [NotCheckedFieldOrPropCwComponent]
        private readonly List<int> _excludeUgoBaseTypeIds = new List<int>();

		/// <summary>
		/// One EmitService per assembly, named after it plus "Emit", initialised before any type
		/// emits through it. inherit is true, so a type also picks up an UgoTypeAttribute declared
		/// on a base class; only the first one found is used.
		/// </summary>
		public void InstallUgoAssembly(Assembly assembly)
		{
			EmitService emitService = new EmitService(assembly.GetName().Name + "Emit");

			emitService.InitializeAssembly();

			// GetTypes throws ReflectionTypeLoadException if any type fails to load (under Mono: the types
			// built on WPF, which is missing there); the types that did load are installed.
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException ex)
			{
				types = ex.Types.Where(t => t != null).ToArray();
			}

			foreach (Type type in types)
			{
				UgoTypeAttribute[] ugoTypes = (UgoTypeAttribute[])type.GetCustomAttributes(typeof(UgoTypeAttribute), true);
				if (ugoTypes.Length > 0)
				{
					InstallUgoType(type, ugoTypes[0], emitService);
				}
			}
		}

		/// <summary>
		/// True only for a registered type whose attribute has IsDo false; unregistered types give
		/// false.
		/// </summary>
		public bool IsWiseObject(Type type)
		{
			foreach (string key in _typeTable.Keys)
			{
				if (_typeTable[key].type == type)
				{
					return !_typeTable[key].typeAttr.IsDo;
				}
			}
			return false;
		}

		/// <summary>
		/// Shown only when the type is registered, IsDo is false and IsVisibleInUgoEditor is true.
		/// </summary>
		public bool IsShowInEditor(Type type)
		{
			foreach (string key in _typeTable.Keys)
			{
			    UgoTypeInfo info = _typeTable[key];
				if (info.type == type)
				{
				    if (info.typeAttr.IsDo)
				        return false;
                    if (!info.typeAttr.IsVisibleInUgoEditor)
                        return false;
                    return true;
				}
			}
			return false;
		}

		public string GetTypeName(Type type)
		{
			foreach (string key in _typeTable.Keys)
			{
				if (_typeTable[key].type == type)
				{
					return key;
				}
			}
			return null;
		}

		/// <summary>
		/// Matches on the attribute Id; an unknown id gives null.
		/// </summary>
		public string GetUgoText(int ugoElemTypeId)
		{
			foreach (string key in _typeTable.Keys)
			{
				UgoTypeInfo info = _typeTable[key];
				if (info.typeAttr.Id == ugoElemTypeId)
				{
					return ResourceExtractor.ExtractString(info.typeAttr.Text);
				}
			}
			return null;
		}

		public string GetUgoText(Type type)
		{
			foreach (string key in _typeTable.Keys)
			{
				UgoTypeInfo info = _typeTable[key];
				if (info.type == type)
				{
					return ResourceExtractor.ExtractString(info.typeAttr.Text);
				}
			}
			return null;
		}

		/// <summary>
		/// Runs every entry's Text through ResourceExtractor on each call. When two types share a
		/// text, the first in key order wins; no match gives -1.
		/// </summary>
		public int GetTypeIdByText(string textName)
		{
			foreach (string key in _typeTable.Keys)
			{
                UgoTypeInfo info = _typeTable[key];
                string text = ResourceExtractor.ExtractString(info.typeAttr.Text);
                if (text == textName)
                {
                    return info.typeAttr.Id;
                }
                
			}
			return -1;
		}

		/// <summary>
		/// Example: installing A, whose CollectionData property is List&lt;B&gt;, puts A's
		/// placeholder in the table, installs B fully, takes B's info as a child, then builds A. If
		/// B points back to A, the nested call finds A's placeholder and returns, and B keeps that
		/// same instance, which BuildUgoTypeInfo later fills.
		/// </summary>
		private void InstallUgoType(Type type, UgoTypeAttribute attr, EmitService emitFieldsService)
		{
			// Set before the duplicate check, so callers reading ugoTypes[0].Name after a nested
			// call get the key even when the install was skipped.
			attr.Name = type.Name;

			if (_typeTable.ContainsKey(attr.Name.ToString()))
			{
				return;
			}

			// Entered before the properties are walked, so a type met again while recursing finds
			// this entry; BuildUgoTypeInfo fills it in.
			_typeTable.Add(attr.Name.ToString(), new UgoTypeInfo());
			// Set before DataReg and UgoTypes registration, so a failure there leaves the entry in
			// the table; failures earlier remove it through the finally block.
			bool installed = false;
			try
			{
			ArrayList props = new ArrayList();
			ArrayList attrsp = new ArrayList();
			ArrayList children = new ArrayList();
			ArrayList child_props = new ArrayList();
			ArrayList child_attrs = new ArrayList();

			PropertyInfo[] finfo = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.SetProperty);
			foreach (PropertyInfo prop in finfo)
			{
				UgoPropertyAttribute[] attrs = (UgoPropertyAttribute[])prop.GetCustomAttributes(typeof(UgoPropertyAttribute), true);

				if (attrs.Length > 0)
				{
					UgoPropertyAttribute attrp = attrs[0];
					// The item type comes from ItemType, or else from T of a List<T> property.
					// Item types without UgoTypeAttribute are dropped, and the property is not
					// stored.
					if (attrp.PrpType == PropertyType.CollectionData)
					{
						Type type2 = attrp.ItemType;
						if ((type2 == null) && prop.PropertyType.IsGenericType && (prop.PropertyType.GetGenericTypeDefinition() == typeof(List<>)))
						{
							type2 = prop.PropertyType.GetGenericArguments()[0];
						}
						UgoTypeAttribute[] ugoTypes = (UgoTypeAttribute[])type2.GetCustomAttributes(typeof(UgoTypeAttribute), true);
						if (ugoTypes.Length > 0)
						{
							InstallUgoType(type2, ugoTypes[0], emitFieldsService);
							var childInfo = _typeTable[ugoTypes[0].Name.ToString()];
							children.Add(childInfo);
							child_props.Add(prop);
							child_attrs.Add(attrp);
						}
						continue;
					}
					// When the attribute leaves Type as None, the code is taken from the .NET
					// type. If that is still None, the property is treated as a nested UGO object
					// and becomes a child, or is dropped when its type has no UgoTypeAttribute.
					// The chosen code is written back onto the attribute instance.
					if (attrp.PrpType == PropertyType.Primetive)
					{
						if (attrp.Type == DF_Type.None)
						{
							attrp.Type = GetPropertyTypeCode(prop.PropertyType);
						}
						if (attrp.Type == DF_Type.None)
						{
							UgoTypeAttribute[] ugoTypes = (UgoTypeAttribute[])prop.PropertyType.GetCustomAttributes(typeof(UgoTypeAttribute), true);
							if (ugoTypes.Length > 0)
							{
								InstallUgoType(prop.PropertyType, ugoTypes[0], emitFieldsService);
								var childInfo = _typeTable[ugoTypes[0].Name.ToString()];
								children.Add(childInfo);
								child_props.Add(prop);
								child_attrs.Add(attrp);
							}
							continue;
						}


						props.Add(prop);
						attrsp.Add(attrp);
						continue;
					}
                    // Each of these kinds forces a fixed storage code whatever Type the attribute
                    // set. A UgoProperty with any other PrpType is not stored.
                    if (attrp.PrpType == PropertyType.Pnt3dList)
                    {
                        attrp.Type = DF_Type.T_PNT3DARRAY;
                        props.Add(prop);
                        attrsp.Add(attrp);
                        continue;
                    }
                    if (attrp.PrpType == PropertyType.LineSegment)
                    {
                        attrp.Type = DF_Type.T_LINESEG;
                        props.Add(prop);
                        attrsp.Add(attrp);
                        continue;
                    }

					// A collection of child objects (the content list) is stored as their object ids, as the
					// serializer writes and reads it.
					if (attrp.PrpType == PropertyType.Collection)
					{
						attrp.Type = DF_Type.T_VIDARRAY;
						props.Add(prop);
						attrsp.Add(attrp);
						continue;
					}

					if (attrp.PrpType == PropertyType.Angle)
					{
						attrp.Type = DF_Type.T_ANGLE_RAD;
						props.Add(prop);
						attrsp.Add(attrp);
						continue;
					}
					if (attrp.PrpType == PropertyType.LineType)
					{
						attrp.Type = DF_Type.T_LINE_TYPE;
						props.Add(prop);
						attrsp.Add(attrp);
						continue;
					}
				}
			}

			// props and attrsp grow in step, so index i in both names the same property; that
			// index also becomes the field position in DF_INFO.
			UgoTypeInfo _typeInfo = BuildUgoTypeInfo(type, attr,
									(UgoPropertyAttribute[])attrsp.ToArray(typeof(UgoPropertyAttribute)),
									(PropertyInfo[])props.ToArray(typeof(PropertyInfo)),
									(UgoTypeInfo[])children.ToArray(typeof(UgoTypeInfo)),
									(UgoPropertyAttribute[])child_attrs.ToArray(typeof(UgoPropertyAttribute)),
									(PropertyInfo[])child_props.ToArray(typeof(PropertyInfo)),
									emitFieldsService
									);
			installed = true;
			ToolwareModule.AcadServices.DataReg.registerNames(ResourceExtractor.ExtractString(attr.Name), _typeInfo.fields, attr.Version);
			// Types with Id 0 or below are still in the table and in DataReg, but not in UgoTypes.
			if (attr.Id > 0)
			{
				ToolwareModule.UgoTypes.AddType(attr.Id, type);
				Trace.WriteLine("type N" + attr.Id + " \"" + attr.Name + "\" has been successfully installed.");
			}
			}
			finally
			{
				if (!installed)
				{
					_typeTable.Remove(attr.Name.ToString());
				}
			}
		}

		/// <summary>
		/// Fills the placeholder already in the table in place, so child references taken during
		/// recursion see the finished data.
		/// </summary>
		private UgoTypeInfo BuildUgoTypeInfo(Type type,
												 UgoTypeAttribute typeAttr,
												 UgoPropertyAttribute[] attrs,
												 PropertyInfo[] props,
												 UgoTypeInfo[] children,
												 UgoPropertyAttribute[] child_attrs,
												 PropertyInfo[] child_props,
												 EmitService emitFieldsService)
		{
			UgoTypeInfo _typeInfo = _typeTable[typeAttr.Name.ToString()];

			Type creatorType = emitFieldsService.EmitCreator(type);
			_typeInfo.creator = Activator.CreateInstance(creatorType) as IEmitCreator;
			_typeInfo.type = type;
			_typeInfo.typeAttr = typeAttr;
			_typeInfo.attrs = attrs;
			_typeInfo.props = props;
			_typeInfo.children = children;
			_typeInfo.child_attrs = child_attrs;
			_typeInfo.child_props = child_props;

			// An entry stays null wherever EmitType returns null for that property.
			_typeInfo.children_accessors = new IEmitPropAccessor[child_props.Length];
			for (int i = 0; i < child_props.Length; i++)
			{
				Type accessType = emitFieldsService.EmitType(type, child_props[i]);
				if (accessType != null)
				{
					_typeInfo.children_accessors[i] =
						Activator.CreateInstance(accessType) as IEmitPropAccessor;
				}
			}

			// Defaults not given in the attribute are read from this fresh instance, so whatever
			// the constructor assigns becomes the registered default.
			object src = type.Assembly.CreateInstance(type.FullName);

			int attrCount = _typeInfo.attrs.Length;
			_typeInfo.fields = new DF_INFO[attrCount];
			_typeInfo.accessors = new IEmitPropAccessor[attrCount];

			for (int i = 0; i < attrCount; i++)
			{
				UgoPropertyAttribute attr = _typeInfo.attrs[i];
				PropertyInfo prop = _typeInfo.props[i];
				// Only value types and strings are kept as defaults. An int property set to 5 by
				// the constructor registers 5; a List<double> property registers null.
				object defValue = (attr.DefValue == System.Type.Missing) ? prop.GetValue(src, new object[] { }) : attr.DefValue;
				if (!(defValue is ValueType || defValue is string))
					defValue = null;
				_typeInfo.fields[i] = new DF_INFO(prop.Name, attr.Type, defValue, i);


				Type accessType = emitFieldsService.EmitType(type, prop);
				if (accessType != null)
				{
					_typeInfo.accessors[i] =
						Activator.CreateInstance(accessType) as IEmitPropAccessor;
				}
			}

			// The entry was placed by InstallUgoType, which removes it again if an exception
			// occurs above.
			_typeTable[typeAttr.Name.ToString()] = _typeInfo;
			return _typeInfo;
		}

		/// <summary>
		/// Convert .NET type id to Acad type id
		/// </summary>
		/// <param name="type">.NET type</param>
		/// <returns>Acad internal type</returns>
		private DF_Type GetPropertyTypeCode(Type type)
		{
			// Enums are stored as strings, and List forms map to array codes. Plain arrays throw,
			// which aborts the install and removes the type's entry. Anything else gives None,
			// which InstallUgoType treats as a possible nested UGO type.
			if (type.IsEnum)
				return DF_Type.T_CSTR;

			if (type == typeof(Int32))
				return DF_Type.T_INT;
			if (type == typeof(Int32[]))
				throw new Exception("Data type deprecated");
			if (type == typeof(List<Int32>))
				return DF_Type.T_INTARRAY;

			if (type == typeof(double))
				return DF_Type.T_DOUBLE;
			if (type == typeof(double[]))
				throw new Exception("Data type deprecated");
			if (type == typeof(List<double>))
				return DF_Type.T_DOUBLEARRAY;

			if (type == typeof(String))
				return DF_Type.T_CSTR;
			if (type == typeof(String[]))
                throw new Exception("Data type deprecated");
			if (type == typeof(List<string>))
				return DF_Type.T_CSTRARRAY;

			if (type == typeof(GlobalId))
				return DF_Type.T_GUID;
			if (type == typeof(GlobalId[]))
                throw new Exception("Data type deprecated");
			if (type == typeof(List<GlobalId>))
				return DF_Type.T_GUIDARRAY;

			if (type == typeof(bool))
			{
				return DF_Type.T_BOOL;
			}
			if (type == typeof(Boolean[]))
                throw new Exception("Data type deprecated");
			if (type == typeof(List<bool>))
				return DF_Type.T_BOOLARRAY;

			return DF_Type.None;
		}

		/// <summary>
		/// Adds each id once; repeated calls with the same id change nothing.
		/// </summary>
		public void AddTypeToExludeTypeNameFromUgoBase(int typeId)
		{
            if (_excludeUgoBaseTypeIds.Contains(typeId))
                return;
			_excludeUgoBaseTypeIds.Add(typeId);
			
		}

        public bool IsExcludeTypeNameFromUgoBase(int typeId)
        {
            return _excludeUgoBaseTypeIds.Contains(typeId);
        }

		/// <summary>
		/// Looks up by short name rather than by Type, so another type with the same Name gets that
		/// entry.
		/// </summary>
		internal UgoTypeInfo GetUgoTypeInfo(Type type)
		{
			if (_typeTable.ContainsKey(type.Name) == false)
				return null;
			return _typeTable[type.Name];
		}
		
		/// <summary>
		/// Unregistered types default to true.
		/// </summary>
		public bool GetUgoIsShowPropPage(Type type)
		{
			foreach (string key in _typeTable.Keys)
			{
				UgoTypeInfo info = _typeTable[key];
				if (info.type == type)
				{
					return info.typeAttr.IsShowInPropPage;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns null for an unknown name.
		/// </summary>
		internal UgoTypeInfo GetUgoTypeByName(string typeName)
		{
			UgoTypeInfo typeInfo;
			if (!_typeTable.TryGetValue(typeName, out typeInfo))
				return null;

			return typeInfo;
		}
	}
}
