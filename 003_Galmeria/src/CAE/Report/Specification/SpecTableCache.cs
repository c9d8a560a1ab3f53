/*
 * Maps a type to the database table type that can produce it. The map is built once, on first
 * lookup, from the schema named by SchemaName or from SpecificationPattern when that is empty.
 */
using System;
using System.Collections.Generic;
using Galmeria.Acad;
using Galmeria.Data;
using Galmeria.Studio.DocCore;


namespace Galmeria.CAE.Report.Specification
{
	public class SpecTableCache
	{
		/// <summary>
		/// Null until the first GetRefToDbObjectType call. CachedTypes returns null before that
		/// call.
		/// </summary>
		private static Dictionary<Type, Type> _cachedTypes;
		/// <summary>
		/// Read only while the cache is being built, so setting it after the first lookup has no
		/// effect.
		/// </summary>
		public static string SchemaName { get; set; }

		/// <summary>
		/// Возваращет тип таблицы базы данных, 
		/// который может создать объект данного типа
		/// </summary>
		public static Type GetRefToDbObjectType(Type key)
		{
			if (key == null)
			{
				return null;
			}

			if (_cachedTypes == null)
			{
				LoadCachedTypes();
			}

			if (CachedTypes.ContainsKey(key))
			{
				return CachedTypes[key];
			}

			return null;
		}

		private static void LoadCachedTypes()
		{
			_cachedTypes = new Dictionary<Type, Type>();

			DocSchema schema;
			if (string.IsNullOrEmpty(SchemaName))
			{
				schema = DocSchema.GetSchema("SpecificationPattern");
			}
			else
			{
				schema = DocSchema.GetSchema(SchemaName);
			}

			foreach (var table in schema.SchemaTables)
			{
				// Each table type is instantiated to inspect it. For IRefToDb tables, the type of
				// the empty reference is the key and the first table wins.
				var tableObj = Activator.CreateInstance(table.TableType) as IRefToDb;
				if (tableObj != null)
				{
					if (tableObj.EmptyDbRef != null)
					{
						Type refToDbObjectType = tableObj.EmptyDbRef.GetType();
						if (!_cachedTypes.ContainsKey(refToDbObjectType))
						{
							_cachedTypes.Add(refToDbObjectType, table.TableType);
						}
					}
				}
				else
				{
					var specTableObject = Activator.CreateInstance(table.TableType) as IDbSpecificationObject;
					if (specTableObject != null)
					{
						// Tables implementing IDbSpecificationObject map to themselves.
						_cachedTypes.Add(table.TableType, table.TableType);
					}
				}
			}
		}

		public static Dictionary<Type, Type> CachedTypes
		{
			get { return _cachedTypes; }
		}
	}
}
