/*
 * Backs a primitive field with a reflected property. Assigning Object derives the field kind from
 * the property type. SetValue stores the value in the field's own storage, with colors kept as
 * text and images as bytes. It also writes the raw value to the property of a
 * ReflectionDataObject's object, skipping the write when nothing changed. GetValue turns stored
 * color text back into a color. Attribute lookups go to the property, and the inherit-only form
 * caches its first result.
 */
using System;
using System.Reflection;

using Galmeria.Utils;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    class ReflectionDataFieldPrimitive : DataFieldPrimitive, IObjectProvider<PropertyInfo>
    {
        private PropertyInfo _object;
        /// <summary>
        /// Filled by the first GetCustomAttributes(bool) call and reused afterwards.
        /// </summary>
        private object[] _customAttributes;

        public PropertyInfo Object { 
            get { return _object; } 
            // The assigned value must not be null because its PropertyType is read at once. Types
            // are tested as int, double, string, bool, enum, CwColor and then image source; a type
            // matching none of them leaves TypeOfField unchanged.
            set 
            { 
                _object = value;
                Type t = _object.PropertyType;
                if ( t == typeof( int ) )
                    TypeOfField = PrimitiveType.Integer;
                else if ( t == typeof( double ) )
                    TypeOfField = PrimitiveType.Double;
                else if ( t == typeof( string ) )
                    TypeOfField = PrimitiveType.String;
                else if ( t == typeof( bool ) )
                    TypeOfField = PrimitiveType.Boolean;
                else if ( t.IsEnum )
                    TypeOfField = PrimitiveType.Enum;
                else if ( t == typeof( CwColor ) )
                    TypeOfField = PrimitiveType.Color;
                else if ( MediaTypes.IsImageSource( t ) )
                    TypeOfField = PrimitiveType.Image;
            } 
        }


        /// <summary>
        /// Object's property type must be an enum, since Enum.GetNames throws for other types. Each
        /// enum name becomes a value item whose Text is EnumManager's string when non-empty,
        /// otherwise the name. The new item joins the data assembly's enum collection through its
        /// Parent.
        /// </summary>
        public void BuildEnum()
        {         
           Type t = _object.PropertyType;

           string[] names = Enum.GetNames(t);
           EnumItem tmp = new EnumItem();
           tmp.Name = t.Name;
           tmp.Text = t.Name;
           foreach (string str in names)
           {
               EnumValueItem item = new EnumValueItem();
               item.Name = item.Text = str;
               string s = EnumManager.GetStringValue(t, Enum.Parse(t, str));
               if (!string.IsNullOrEmpty(s))
                   item.Text = s;
               item.Parent = tmp;
           }
           tmp.Parent = this.DataType.DataAssembly.Enums;
        }

        public override object CreateInstance()
        {
            return Activator.CreateInstance( Object.PropertyType );
        }

        public override object GetPropertyValue( object obj )
        {
            if ( Object == null )
                return null;
            return Object.GetValue( obj, null );
        }

        /// <summary>
        /// Skips the write when the value is unchanged and when the property cannot be written.
        /// Because both operands are object, the string check is reference equality, so only the
        /// same instance short-circuits. A null on just one side always falls through to the write.
        /// </summary>
        public override void SetPropertyValue( object obj, object value )
        {
            if ( Object == null )
                return;
            object oldvalue = Object.GetValue( obj, null );
            if ( Object.PropertyType == typeof( string ) )
            {
                if ( oldvalue == value )
                {
                    return;
                }
            }
            else if ( oldvalue != null && value != null )
            {
                if ( Object.PropertyType.IsEnum )
                {
                    // Enum values are compared by unboxing both to int.
                    if ( (int)oldvalue == (int)value )
                        return;
                }
                if ( Object.PropertyType == typeof( int ) )
                {
                    if ((int)value == (int)oldvalue)
                        return;
                }

                if ( Object.PropertyType == typeof( double ) )
                {
                    if ( (double)value == (double)oldvalue )
                        return;
                }

                if ( Object.PropertyType == typeof( bool ) )
                {
                    if ( (bool)value == (bool)oldvalue )
                        return;
                }
            }
            else if ( value == null && oldvalue ==null )
                return;

            if ( Object.CanWrite )
                Object.SetValue( obj, value, null );

        }

        private static byte[] ConvertImage( object value )
        {
            return Studio.ImageUtils.ConvertImageSourceToByteArray( (System.Windows.Media.ImageSource)value );
        }

        public override void SetValue( IItemObject owner, object value )
        {
            if ( Object.PropertyType == typeof( CwColor ) == true )
            {
                // A value that is not a CwColor is stored as a default CwColor; the color is kept
                // as text.
                CwColor colorValue = ( value is CwColor ) ? (CwColor)value : new CwColor();
                CwColor tmpColor = colorValue;
                base.SetValue( owner, Studio.Utils.Converter.ToString(tmpColor) );
            }
            else if ( MediaTypes.IsImage( value ) )
            {
                // Image values are stored as the byte array produced by ImageUtils.
                base.SetValue( owner, ConvertImage( value ) );
            }
            else
            {
                base.SetValue( owner, value );
            }
            // The reflected property receives the original value, not the converted text or bytes;
            // DBNull is mapped to null first.
            ReflectionDataObject dataObject = owner as ReflectionDataObject;
            if ( dataObject != null )
            {
                if ( value == DBNull.Value )
                    value = null;
                this.SetPropertyValue( dataObject.Object, value );
            }
            if ( MainImage )
                ( owner as DataObject ).OnPropertyGridImageChanged();
        }

        public override object GetValue( IItemObject owner )
        {
            object res = base.GetValue( owner );
                // Color fields hold text in storage, so it is turned back into a color on every
                // read.
                if ( Object.PropertyType == typeof( CwColor ) == true )
                {
                    string colorText = res as string;
                    return Studio.Utils.Converter.ToColor( colorText );
                }
            return res;
        }

        public override Type GetPropertyType()
        {
            return PropertyType;
        }

        public override Type PropertyType
        {
            get
            {
                if ( _object == null )
                {
                    return null;
                }
                return _object.PropertyType;
            }
        }

        /// <summary>
        /// Later calls return the cached array whatever inherit they pass; the result is null while
        /// Object is unset and nothing is cached.
        /// </summary>
        public override object[] GetCustomAttributes( bool inherit )
        {
            if ( _customAttributes == null && _object != null )
            {
                _customAttributes = _object.GetCustomAttributes( inherit );
            }
            return _customAttributes;
        }

        public override object[] GetCustomAttributes( Type attributeType, bool inherit )
        {
            if ( _object == null )
            {
                return null;
            }
            return _object.GetCustomAttributes( attributeType, inherit );
        }

        public override string PropertyName
        {
            get
            {
                return Object.Name;
            }
        }

        #region Override Methods

        protected override IItem CreateItem( )
        {
            return new ReflectionDataFieldPrimitive( );
        }

        /// <summary>
        /// Reassigning Object on the copy shares the same PropertyInfo and re-runs the type
        /// detection in its setter.
        /// </summary>
        public override IItem Copy( )
        {
            ReflectionDataFieldPrimitive tmp = base.Copy() as ReflectionDataFieldPrimitive;
            tmp.Object = this.Object;
            return tmp;
        }
        #endregion
    }
}
