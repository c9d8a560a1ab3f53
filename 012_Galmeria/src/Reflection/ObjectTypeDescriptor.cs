/*
 * Wraps an object so that a property grid sees properties built from its item-type metadata
 * instead of plain reflection. Objects that are not IItemObject are wrapped in
 * ReflectionItemObject. GetProperties rebuilds the list through FillProperties. FillProperties
 * reuses descriptors it made earlier and creates missing ones through the overridable factory
 * methods. It then keeps those that are application-visible, Visible, and pass every
 * DynamicPropertyFilterAttribute check against another property's current value. Owner and
 * OwnerProperty link a nested descriptor to the descriptor and property it was reached through,
 * and equality and hashing go to the wrapped item object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Galmeria.Utils;

namespace Galmeria.Reflection
{
	public class ObjectTypeDescriptor : ICustomTypeDescriptor
	{
		/// <summary>
		/// Passed to every descriptor created by the factory methods, so it decides whether the
		/// grid can edit them.
		/// </summary>
		bool _isReadOnly;
		readonly IItemObject _itemObject;
		ObjectTypeDescriptor _Owner;

		public ObjectTypeDescriptor( object obj, bool isReadOnly ) : this( null, null, obj, isReadOnly )
		{
		}

		public ObjectTypeDescriptor( object obj ) : this( null, null, obj, false )
		{
		}

		/// <summary>
		/// Chains to the private constructor first so Properties exists before anything else runs.
		/// This is the only constructor that sets OwnerProperty.
		/// </summary>
		public ObjectTypeDescriptor( ObjectTypeDescriptor owner, CustomPropertyDescriptor ownerProp, object obj, bool isReadOnly ) : this()
		{
			if ( obj is IItemObject )
			{
				_itemObject = obj as IItemObject;
			}
			else
			{
				_itemObject = new ReflectionItemObject( obj );
			}
			_Owner = owner;
			_ownerProperty = ownerProp;
			_isReadOnly = isReadOnly;
		}

		public ObjectTypeDescriptor( ObjectTypeDescriptor owner, CustomPropertyDescriptor ownerProp, object obj ) : this( owner, ownerProp, obj, false )
		{
		}

		/// <summary>
		/// Chains with a null owner, so Owner and OwnerProperty stay null until set through their
		/// properties.
		/// </summary>
		public ObjectTypeDescriptor( IItemObject itemObject, bool isReadOnly ) : this( null, itemObject, isReadOnly )
		{
		}

		/// <summary>
		/// Registers the instance with DiagnosticsService under its type and creates the empty
		/// descriptor list that FillProperties refills.
		/// </summary>
		private ObjectTypeDescriptor()
		{
			DiagnosticsService.AddRef( this, typeof( ObjectTypeDescriptor ) );
			Properties = new List<PropertyDescriptor>();
		}

		public ObjectTypeDescriptor( ObjectTypeDescriptor owner, IItemObject itemObject, bool isReadOnly ) : this()
		{
			_itemObject = itemObject;
			_Owner = owner;
			_isReadOnly = isReadOnly;
		}

		public ObjectTypeDescriptor( ObjectTypeDescriptor owner, IItemObject itemObject ) : this( owner, itemObject, false )
		{
		}

		~ObjectTypeDescriptor()
		{
			if ( Properties != null )
			{
				Properties.Clear();
			}
		}

		#region Public properties

		public IItemObject ItemObject
		{
			get { return _itemObject; }
		}

		protected List<PropertyDescriptor> Properties { get; private set; }

		public object Object { get { return ItemObject.Object; } }

		public ObjectTypeDescriptor Owner
		{
			get { return _Owner; }
			set { _Owner = value; }
		}

		CustomPropertyDescriptor _ownerProperty;

		public CustomPropertyDescriptor OwnerProperty
		{
			get { return _ownerProperty; }
			set { _ownerProperty = value; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Asks the descriptor for its owner with a null property, which for this class is the item
		/// object. For a list, elements that are type descriptors are expanded recursively and the
		/// rest are unwrapped. Example: a list of two ObjectTypeDescriptors yields one underlying
		/// object each, so two entries.
		/// </summary>
		public static List<object> GetEditedObjects( ICustomTypeDescriptor typeDesc )
		{
			List<object> result = new List<object>();
			object owner = typeDesc.GetPropertyOwner( null );
			if ( owner is IList )
			{
				foreach ( object o in owner as IList )
				{
					if ( o is ICustomTypeDescriptor )
					{
						result.AddRange( GetEditedObjects( o as ICustomTypeDescriptor ) );
					}
					else
					{
						AddEditedObject( o, result );
					}
				}
			}
			else
			{
				AddEditedObject( owner, result );
			}
			return result;
		}

		/// <summary>
		/// Unwraps an IItemObject to its Object; anything else, null included, is added unchanged.
		/// </summary>
		private static void AddEditedObject( object owner, List<object> objects )
		{
			IItemObject iItemObject = owner as IItemObject;
			if ( iItemObject != null )
			{
				objects.Add( iItemObject.Object );
			}
			else
			{
				objects.Add( owner );
			}
		}

		/// <summary>
		/// Uses the converter from the item-type metadata. It falls back to
		/// ExpandableObjectConverter so the object can still be expanded in the grid.
		/// </summary>
		public virtual TypeConverter GetConverter()
		{
			TypeConverter tc = null;
			if ( _itemObject != null && _itemObject.ItemType != null )
			{
				tc = _itemObject.ItemType.TypeConverter;
			}
			if ( tc == null )
			{
				return new ExpandableObjectConverter();
			}
			else
			{
				return tc;
			}
		}

		public virtual EventDescriptorCollection GetEvents( Attribute[] attributes )
		{
			return new EventDescriptorCollection( new EventDescriptor[0] );
		}

		public virtual EventDescriptorCollection GetEvents()
		{
			return new EventDescriptorCollection( new EventDescriptor[0] );
		}

		public virtual string GetComponentName()
		{
			return TypeDescriptor.GetComponentName( _itemObject, true );
		}

		/// <summary>
		/// A null descriptor yields the item object. A CustomPropertyDescriptor resolves its own
		/// owner instance from the item object, and any other descriptor gets the item object.
		/// </summary>
		public virtual object GetPropertyOwner( PropertyDescriptor pd )
		{
			if ( pd == null )
			{
				return _itemObject;
			}
			else
			{
				CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
				if ( cpd != null )
				{
					return cpd.GetOwnerInstance( _itemObject );
				}
			}
			return _itemObject;
		}

		public virtual AttributeCollection GetAttributes()
		{
			return new AttributeCollection( new Attribute[0] );
		}

		/// <summary>
		/// The attributes argument is ignored; both overloads rebuild the list on every call and
		/// return a fresh array copy.
		/// </summary>
		public virtual PropertyDescriptorCollection GetProperties( Attribute[] attributes )
		{
			FillProperties();
			return new PropertyDescriptorCollection( Properties.ToArray<PropertyDescriptor>() );
		}

		public virtual PropertyDescriptorCollection GetProperties()
		{
			FillProperties();
			return new PropertyDescriptorCollection( Properties.ToArray<PropertyDescriptor>() );
		}

		/// <summary>
		/// An editor from the item-type metadata wins even though editorBaseType is not checked
		/// against it. Otherwise the standard TypeDescriptor lookup runs on the item type's CLR
		/// type.
		/// </summary>
		public virtual object GetEditor( Type editorBaseType )
		{
			if ( _itemObject == null )
			{
				return null;
			}
			object editor = _itemObject.ItemType.Editor;
			if ( editor != null )
			{
				return editor;
			}
			return TypeDescriptor.GetEditor( _itemObject.ItemType.Type, editorBaseType );
		}

		public virtual PropertyDescriptor GetDefaultProperty()
		{
			return null;
		}

		public virtual EventDescriptor GetDefaultEvent()
		{
			return null;
		}

		public virtual string GetClassName()
		{
			if ( _itemObject == null )
			{
				return "";
			}
			return _itemObject.ItemType.Name;
		}

		#endregion

		#region Override

		public override string ToString()
		{
			if ( _itemObject != null )
			{
				return _itemObject.ToString();
			}
			return "";
		}

		/// <summary>
		/// Two descriptors over equal item objects are equal, and GetHashCode follows the same item
		/// object, so they also hash alike.
		/// </summary>
		public override bool Equals( object obj )
		{
			ObjectTypeDescriptor otd = obj as ObjectTypeDescriptor;
			if ( _itemObject != null && otd != null )
			{
				return _itemObject.Equals( otd.ItemObject );
			}
			else
			{
				return base.Equals( obj );
			}
		}

		public override int GetHashCode()
		{
			if ( _itemObject != null )
			{
				return _itemObject.GetHashCode();
			}
			else
			{
				return base.GetHashCode();
			}
		}

        /// <summary>
        /// Descriptors that are not CustomPropertyDescriptor, or have no ItemProperty, always pass;
        /// otherwise IsApplicationVisible decides.
        /// </summary>
        private bool IsCorrectApplication( PropertyDescriptor propertyDescriptor )
        {
            if ( propertyDescriptor is CustomPropertyDescriptor )
            {
                IItemProperty iProp = (propertyDescriptor as CustomPropertyDescriptor).ItemProperty;
                if ( iProp != null )
                    return iProp.IsApplicationVisible;
            }
            return true;
        }

        protected virtual void FillProperties()
		{
			// With no item object or type, Properties is left exactly as it was.
			if ( _itemObject == null || _itemObject.ItemType == null )
			{
				return;
			}
			PropertyDescriptorCollection pColl = new PropertyDescriptorCollection( new PropertyDescriptor[0] );
			// Reuses the descriptor whose ItemProperty is the same reference, so descriptor
			// identity survives repeated GetProperties calls. If several match, the last one wins.
			foreach ( IItemProperty property in _itemObject.ItemType.ItemPropertes )
			{
				PropertyDescriptor pDesc = null;
				foreach ( PropertyDescriptor pd in Properties )
				{
					CustomPropertyDescriptor cpd = pd as CustomPropertyDescriptor;
					if ( cpd != null && cpd.ItemProperty == property )
					{
						pDesc = cpd;
					}
				}
				if ( pDesc == null )
				{
					pDesc = CreatePropertyDescriptor( property );
				}
				if ( pDesc != null )
				{
					pColl.Add( pDesc );
				}

			}
			// pColl still holds every descriptor, hidden ones included, so filter lookups by name
			// below can read properties that are not shown.
			Properties.Clear();
			foreach ( PropertyDescriptor property in pColl )
			{
				if ( IsCorrectApplication( property ) )
				{
					bool isVisible = true;
					bool hasDynamicProperty = false;
					CustomPropertyDescriptor cpd = property as CustomPropertyDescriptor;
					//if browsable
					bool browsable = cpd == null || cpd.ItemProperty.Visible;
					if ( browsable )
					{
						//checking DynamicPropertyFilterAttribute
						foreach ( Attribute attribute in property.Attributes )
						{
							if ( attribute is DynamicPropertyFilterAttribute )
							{
								// Once a filter sets isVisible to false, later filters on the same
								// property are skipped.
								if ( isVisible )
								{
									hasDynamicProperty = true;
									DynamicPropertyFilterAttribute da = ( DynamicPropertyFilterAttribute ) attribute;
									//getting property value
									PropertyDescriptor pd = pColl[ da.PropertyName ];
									if ( pd != null )
									{
										var value = pd.GetValue( GetPropertyOwner( pd ) );
										if ( value != null )
										{
											//if da.ShowOn one value...
										    string localeCompatible = da.ShowOn as string;
										    if ( localeCompatible != null )
										    {
                                                // A single string is compared with value.ToString(),
                                                // and Negate inverts the result. Example: ShowOn
                                                // "Circle" with a value whose text is "Circle" shows
                                                // the property; with Negate it hides it.
                                                isVisible = da.Negate ? localeCompatible != value.ToString() : localeCompatible == value.ToString();
										    } else
											//if da.ShowOn strings
											if ( da.ShowOn is string[]  )
											{
												isVisible = false;
												for ( int i = 0; i < ( ( string[] ) da.ShowOn ).Length; i++ )
												{
													if ( ( ( string[] ) da.ShowOn )[ i ] == value.ToString() )
													{
														isVisible = true;
														break;
													}
												}
												if ( da.Negate )
												{
													isVisible = !isVisible;
												}
											} else
											//если da.ShowOn перечисление
											if ( da.ShowOn is Array )
											{
												Array arr = da.ShowOn as Array;
												string[] strArr = new string[ arr.Length ];

												int i1 = 0;
												foreach(var item in arr)
												{
													if ( item == null )
													{
														strArr[ i1 ] = "";
													}
													else
														if ( item is string )
														{
															strArr[ i1 ] = item as string;
														}
														else
															if ( item is Enum && value is Enum && Enum.IsDefined( value.GetType(), item ) )
															{
																string str = Enum.GetName( value.GetType(), item );
																strArr[ i1 ] = str;
															}
													i1 ++;
												}
												//итак у нас есть массив пришедший в da.ShowOn преобразованный в строки

												isVisible = false;
												for ( int i = 0; i < strArr.Length; i ++ )
												{
													if ( strArr[ i ] == value.ToString() )
													{
														isVisible = true;
														break;
													}
												}
												if ( da.Negate )
												{
													isVisible = !isVisible;
												}
											}
										}
									}
								}
							}
						}
						// Added when it has no filter attribute or every checked filter passed.
						if ( !hasDynamicProperty || isVisible )
						{
							if ( cpd != null )
							{
								if ( cpd.ItemProperty.Visible )
								{
									Properties.Add( property );
								}
							} else
							{
								Properties.Add( property );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Lists the ObjectTypeDescriptor class's own properties, because noCustomTypeDesc is true,
		/// and reads filter values from this. Unlike FillProperties, visibility starts false, so a
		/// null source value hides the property. There is no Array branch, and each later filter
		/// overwrites the result of earlier ones.
		/// </summary>
		protected PropertyDescriptorCollection GetFilteredProperties( Attribute[] attributes )
		{
			PropertyDescriptorCollection pColl = TypeDescriptor.GetProperties( this, attributes, true );
			PropertyDescriptorCollection result = new PropertyDescriptorCollection( new PropertyDescriptor[0] );
			foreach ( PropertyDescriptor property in pColl )
			{
				bool isVisible = false;
				bool hasDynamicProperty = false;
				//checking DynamicPropertyFilterAttribute
				foreach ( Attribute attribute in property.Attributes )
				{
					if ( attribute is DynamicPropertyFilterAttribute )
					{
                        hasDynamicProperty = true;
                        DynamicPropertyFilterAttribute da = ( DynamicPropertyFilterAttribute ) attribute;
						//getting property value
						PropertyDescriptor pd = pColl[ da.PropertyName ];
						var value = pd.GetValue( this );
						if ( value != null )
						{
                            //if da.ShowOn one value...
					        string localeCompatible = da.ShowOn as string;
							if ( localeCompatible != null )
                            {
                                isVisible = da.Negate ? localeCompatible != value.ToString() : localeCompatible == value.ToString();
							} else
							//if da.ShowOn strings
							if ( da.ShowOn is string[] )
							{
								isVisible = false;
								for ( int i = 0; i < ( ( string[] ) da.ShowOn ).Length; i++ )
								{
									if ( ( ( string[] ) da.ShowOn )[ i ] == pd.GetValue( this ).ToString() )
									{
										isVisible = true;
									}
								}
								if ( da.Negate )
								{
									isVisible = !isVisible;
								}
							}
						}
					}
				}
				if ( !hasDynamicProperty || isVisible )
				{
					result.Add( property );
				}
			}
			return result;
		}

		protected virtual CustomPropertyDescriptor CreateCustomPropertyDescriptor( IItemProperty itemProperty )
		{
			CustomPropertyDescriptor result = new CustomPropertyDescriptor( itemProperty, _isReadOnly );
			return result;
		}

		protected virtual CollectionPropertyDescriptor CreateCollectionPropertyDescriptor( IItemProperty itemProperty )
		{
			CollectionPropertyDescriptor result = new CollectionPropertyDescriptor( itemProperty, _isReadOnly );
			return result;
		}

		/// <summary>
		/// Properties that are IItemPropertyCollection get a CollectionPropertyDescriptor; others
		/// get a CustomPropertyDescriptor. Owner is set so the descriptor can reach this instance.
		/// </summary>
		protected virtual PropertyDescriptor CreatePropertyDescriptor( IItemProperty itemProperty )
		{
			CustomPropertyDescriptor result;
			if ( IsCollection( itemProperty ) )
			{
				result = CreateCollectionPropertyDescriptor( itemProperty );
			}
			else
			{
				result = CreateCustomPropertyDescriptor( itemProperty );
			}
			result.Owner = this;
			return result;
		}

		protected bool IsCollection( IItemProperty itemProp )
		{
			return itemProp is IItemPropertyCollection;
		}

		#endregion
	}
}
