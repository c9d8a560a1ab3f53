/*
 * Holds a list of field conditions for one data type and tests data objects against all of them.
 * The constructor loads the candidate fields for the type, then assigning Filter parses the text
 * into conditions and rebuilds the item type, so editors see a name property plus one property per
 * condition. Reading Filter turns the current conditions back into text. AddFilter and
 * RemoveFilter keep the condition list and the item properties in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galmeria.Reflection;
using Galmeria.Studio.Tree;
using System.Text.RegularExpressions;
using Galmeria.Studio.Utils;
using System.ComponentModel;

namespace Galmeria.Data {
	public class DataTypeFilter : ItemComposite, IItemObject, IItem, ICategoryProvider, INotifyPropertyChanged {
		private string _name;
		private FilterNameItemProperty _nameProp;

		private List<DataFieldFilter> _filter;
		private List<DataFieldFilter> _properties;

		

		public DataTypeFilter( Type type, string filter ):
			this( type, "", filter ) {
		}

		/// <summary>
		/// _name and _properties must be set before Filter, because parsing reads _properties and
		/// the rebuild reads _name.
		/// </summary>
		public DataTypeFilter( Type type, string name, string filter ) {
			_name = name;
			_properties = DataFieldFilterCache.GetFilterProps( type );
			Filter = filter;
		}

		private static bool _isUseUgoFilters = true;
		public static bool IsUseUgoFilters {
			get { return _isUseUgoFilters; }
			set { _isUseUgoFilters = value; }
		}



		/// <summary>
		/// Returns null when no name was given; otherwise it reads the name property, which may
		/// have been edited since construction.
		/// </summary>
		public string GetName() {
			if ( _name == null )
				return _name;
			return _nameProp.GetValue( null ).ToString();
		}


		IItemType _itemType = new DataFieldFilterItemType();
		private void BuildItemType() {
			// Clearing first lets each Filter assignment replace the properties instead of adding
			// to them.
			_itemType.ItemPropertes.Clear();

			_nameProp = new FilterNameItemProperty();
			_nameProp.SetValue( null, _name );
			_itemType.ItemPropertes.Add( _nameProp );

			foreach ( DataFieldFilter fp in _filter ) {
				_itemType.ItemPropertes.Add( new DataFieldFilterItemProperty( fp ) );
			}
		}

		public string Filter {
			get {
				return BuildFilter();
			}
			set {
				_filter = new List<DataFieldFilter>();
				_filter.AddRange( ParseFilter( value ) );

				BuildItemType();
			}
		}

		/// <summary>
		/// A null object, or the static switch turned off, passes. Otherwise every condition must
		/// match, and the first mismatch returns false at once.
		/// </summary>
		public bool Check( IDataObject dataObj ) {
			if ( dataObj == null )
				return true;

			if ( !IsUseUgoFilters )
				return true;


			bool result = true;

			foreach ( DataFieldFilter filter in _filter ) {
				Type type = filter.Value.GetType();
				// Enum conditions turn the raw field value into the enum type first, so a stored 3
				// can equal the enum member whose value is 3. A failed conversion counts as a
				// mismatch.
				if ( type.IsEnum ) {
					object dataFilterValue = filter.GetDataFieldValue( dataObj );
					if ( dataFilterValue != null ) {
						try {
							object enumDataFilterValue = Enum.ToObject( filter.Value.GetType(), dataFilterValue );
							result = filter.Value.Equals( enumDataFilterValue );
						}
						catch ( Exception ) {
							result = false;
						}
					}
				}
				else
					result = filter.Value.Equals( filter.GetDataFieldValue( dataObj ) );

				if ( !result )
					return result;
			}
			return result;
		}


		private string BuildFilter() {
			string ret = string.Empty;

			for ( int i = 0; i < _filter.Count; i++ ) {
				ret += _filter[i].GetFilterString();
			}
			return ret;
		}


		/// <summary>
		/// Segments are split on ';' and read as "[Text]==value". For example,
		/// "[Kind]==3;[Name]==x" gives two conditions when both texts match known fields. Text that
		/// matches no field, or does not fit the pattern, is dropped without a message.
		/// </summary>
		private List<DataFieldFilter> ParseFilter( string filter ) {
			List<DataFieldFilter> ret = new List<DataFieldFilter>();

			if ( !string.IsNullOrEmpty( filter ) ) {
				foreach ( string s in filter.Split( ';' ) ) {
					Regex r = new Regex( @"\[(.*)\]==(.*)" );
					if ( r.IsMatch( s ) ) {
						Match m = r.Match( s );
						string text = m.Groups[1].Value;
						object val = m.Groups[2].Value;
						foreach ( DataFieldFilter fpp in _properties ) {
							if ( fpp.Text == text ) {
								DataFieldFilter fp = fpp.CreateCopy();
								fp.Value = Converter.ToObject( val.ToString(), fpp.GetPropertyType() );
								ret.Add( fp );
								break;
							}
						}
					}
				}
			}
			return ret;
		}


		#region Property

		internal List<DataFieldFilter> Properties {
			get { return _properties; }
		}

		#endregion

		#region IItemType Members

		public IItemType ItemType {
			get { return _itemType; }
		}

		#endregion

		#region IItemObject Members

		public void SaveObject( object objectToSave ) {
		}

		public object Object {
			get { return null; }
		}

		#endregion

		#region IUpdatableObject Members

		public void StopUpdate() {
		}

		public void BeginUpdate() {
		}

		#endregion


		#region Управление формированием фильтра

		/// <summary>
		/// Only fields from _properties are accepted, with at most one condition per Text. A copy
		/// is stored, and its item property is appended so editors show it.
		/// </summary>
		internal void AddFilter( DataFieldFilter fp ) {
			if ( !_properties.Contains( fp ) )
				return;

			foreach ( DataFieldFilter f in _filter ) {
				if ( f.Text == fp.Text )
					return;
			}

			DataFieldFilter copy = fp.CreateCopy();
			copy.Value = fp.Value;
			_filter.Add( copy );

			_itemType.ItemPropertes.Add( new DataFieldFilterItemProperty( copy ) );
		}

		internal void RemoveFilter( DataFieldFilter fp ) {
			if ( !_filter.Contains( fp ) )
				return;

			_filter.Remove( fp );

			// The loop stops right after Remove, so it does not keep going over the changed
			// collection.
			foreach ( IItemProperty ip in _itemType.ItemPropertes ) {
				DataFieldFilterItemProperty dfip = ip as DataFieldFilterItemProperty;
				if ( dfip != null && dfip.FilterProp == fp ) {
					_itemType.ItemPropertes.Remove( dfip );
					break;
				}
			}
		}


		#endregion
	}
}
