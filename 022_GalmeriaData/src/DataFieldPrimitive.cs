/*
 * Describes one scalar column of a data type. It holds the column's primitive kind, an optional
 * default value, a length setting and an enum binding, plus flags for main, main-image and lazy
 * loading. Values are written and read through SetValue and GetValue against a DataObject owner.
 * Lazy fields are kept in the owner's lazy store under the field's Name. Read-only and lazy fields
 * are read back from the owner's underlying object. Copy carries the settings over to a fresh
 * instance of the same class.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Galmeria.Utils;
using Galmeria.Studio.Tree;
using Galmeria.Reflection;

namespace Galmeria.Data
{
    class DataFieldPrimitive : DataField, IDataFieldPrimitive
    {
        /// <summary>
        /// A null here means "no default": HasDefaulValue tests exactly this, so a default of null
        /// cannot be told apart from having none.
        /// </summary>
        private object _defaultValue;
        /// <summary>
        /// Pairs enum values with display captions, listed as value followed by its caption.
        /// </summary>
        [Reflection.Enum(new object[] {
			PrimitiveType.Integer, "Числовой", 
			PrimitiveType.Double, "Вещественный", 
			PrimitiveType.String, "Текст", 
			PrimitiveType.Boolean, "Логический", 
			PrimitiveType.Enum, "Перечисление", 
            PrimitiveType.Image, "Изображение"})]
        public enum PrimitiveType
        {
            Integer,
            Double,
            String,
            Boolean,
            Enum,
            Color,
            Image
        }
        /// <summary>
        /// Starts as Integer; changed through TypeOfField, and GetFieldType maps it to a CLR type.
        /// </summary>
        protected PrimitiveType primitiveType = PrimitiveType.Integer;
        private int _maxLength = -1;
        private EnumItem _enumType = null;

        public DataFieldPrimitive( )
        {
            this.Image = Images.DataFieldPrimitive;
        }

        /// <summary>
        /// ExcelImporter uses the column of the field marked Main as the key text of its log
        /// entries.
        /// </summary>
        public bool Main { get; set; }

        public object DefaultValue { 
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public bool HasDefaulValue
        {
            get{ return _defaultValue != null; }
        }

        public int MaxLength { 
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        /// <summary>
        /// The owner must be a DataObject whenever the field is lazy or MainImage is set, since
        /// both paths use the as-cast result without a null check.
        /// </summary>
        public override void SetValue( IItemObject owner, object value )
        {
            // Lazy fields bypass the base storage and go to the owner's lazy store under this
            // field's Name, the same key GetLazyField reads.
            if ( IsLazyLoad )
                SetLazyField( owner as DataObject, value );
            else
                base.SetValue( owner, value );
            // Marks the owner's property-grid image as changed whenever this field's value is
            // written.
            if ( MainImage )
                ( owner as DataObject ).OnPropertyGridImageChanged();
        }
        private void SetLazyField( DataObject dataObject, object value )
        {
            dataObject.SetLazyValue( this.Name, value );
        }

        public override object GetValue( IItemObject owner )
        {
            // For read-only and lazy fields the stored base value is not used: the value comes
            // from the owner's underlying Object through GetPropertyValue, or is null when the
            // owner has no typed source or no object.
            if ( IsReadOnly || IsLazyLoad )
            {
                if ( ( owner as DataObject ).DataTypedSource != null && owner.Object != null )
                {
                    return GetPropertyValue( owner.Object );
                }
                return null;
            }
            return base.GetValue( owner );
        }

        internal object GetLazyField( DataObject dataObject )
        {
            return dataObject.GetLazyValue( this.Name );
        }

        #region Override Key Methods

        protected override IItem CreateItem( )
        {
            return new DataFieldPrimitive( );
        }

        /// <summary>
        /// Relies on base.Copy returning a DataFieldPrimitive, which CreateItem supplies; the
        /// settings are then copied one by one onto it.
        /// </summary>
        public override IItem Copy( )
        {
            DataFieldPrimitive copy = base.Copy() as DataFieldPrimitive;
             copy.Main = this.Main;
             copy.MainImage = this.MainImage;
             copy.DefaultValue = this.DefaultValue;
             copy.MaxLength = this.MaxLength;
             copy.DynamicPropertyText = this.DynamicPropertyText;
             copy.DynamicPropertyCategory = this.DynamicPropertyCategory;
             copy.DynamicCategoryProp = this.DynamicCategoryProp;
             copy.DynamicReadOnly = this.DynamicReadOnly;
             copy.DynamicReadOnlyProp = this.DynamicReadOnlyProp;
             copy.IsLazyLoad = this.IsLazyLoad;
             copy.HasResetMenuItem = this.HasResetMenuItem;
             return copy;
        }
        
        #endregion

        public bool MainImage { get; set; }

        [Reflection.Property( Text = "Тип данных", Category = "Структура" )]
        public PrimitiveType TypeOfField
        {
            get { return primitiveType; }
            set { 
                primitiveType = value;
            }
        }

        [Reflection.Property( Text = "Перечисление", Category = "Структура", TypeConverter = typeof( Galmeria.Design.ValueListConverter<EnumItem> ) )]
        [DynamicPropertyFilter( "TypeOfField", "Enum" )]
        public EnumItem EnumType {
            get { return _enumType; }
            set { _enumType = value; }
        }

        /// <summary>
        /// Builds a new list on each read, so changing the list does not alter the assembly's enum
        /// collection.
        /// </summary>
        public List<EnumItem> EnumTypeValues
        {
            get
            {
                return new List<EnumItem>( DataType.DataAssembly.Enums.GetEnums() );
            }
        }

        public bool IsLazyLoad { get; set; }

        /// <summary>
        /// Color and Image match no case and give null; Enum gives the System.Enum base type, not
        /// the concrete enum type.
        /// </summary>
        public Type GetFieldType()
        {
            switch ( primitiveType )
            {
                case PrimitiveType.Integer:
                    return typeof( int );
                case PrimitiveType.Double:
                    return typeof( double );
                case PrimitiveType.String:
                    return typeof(string );
                case PrimitiveType.Boolean:
                    return typeof( bool );
                case PrimitiveType.Enum:
                    return typeof( System.Enum );
            }
            return null;
        }

    }
}
