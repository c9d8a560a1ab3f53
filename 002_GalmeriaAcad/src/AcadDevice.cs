/*
 * Represents a drawing device node that is linked to a database record by an integer id and
 * carries specification and annotation values. Attach reads the mounting height and the
 * independence flag from the drawing-object wrapper. The Level setter writes the height back
 * through a newly opened wrapper, while SetLevel changes only the cached field. OnSave stores the
 * tooltip text on the wrapper before the base save runs. LevelNote and LabelNote supply annotation
 * text, with the height converted from millimetres to metres.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Text;
using Galmeria.Data.UI;
using Galmeria.Reflection;
using Galmeria.Studio.Utils;
using Galmeria.Data;
using Galmeria.Studio.DocCore;
using System.Xml.Serialization;
using System.ComponentModel;

namespace Galmeria.Acad
{
    [Serializable]
	public class AcadDevice : AcadNode, IDbSpecificationObject, IDbIdProvider
	{
		public const int version = 2;

		#region Свойства
		[PropPageButton(
			Text = "Привязка к БД",
			Icon = Galmeria.Platform.Images.BrowseToObject,
			HandlerType = typeof(DbIdEditorButtonHandler))]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>),
			typeof(UITypeEditor))]
		[Property(Text = "Привязка к БД", Category = "Параметры БД", ReadOnly = false)]
		[TypeConverter(typeof(DbIdConverter))]
		[UgoProperty]
		public int DbId
		{
			get { return _DbId; }
			set
			{
				_DbId = value;
			}
		}

		protected override int GetDbId()
		{

			return DbId;
		}

		/// <summary>
		/// Yields null when DbRef is null or is not a DbAcadDevice; GetTooltipString reads
		/// Db.DbName directly.
		/// </summary>
		public DbAcadDevice Db
		{
			get
			{
				 return this.DbRef as DbAcadDevice; 			}
		}

		public Type DbIdType
		{
			get
			{
				// Reports the runtime type of the object EmptyDbRef returns, not a declared type.
				return EmptyDbRef().GetType();
			}
		}

		[UgoProperty]
		[Property(Text = "Выводить в спецификацию", Category = "Характеристики")]
		public bool IsSpec
		{
			get { return _IsSpec; }
			set { _IsSpec = value; }
		}

        /// <summary>
        /// New devices go into the specification unless this is cleared.
        /// </summary>
        private bool _IsSpec = true;  
		[Property(Text = "Автономность объекта", Category = "Характеристики")]
		public bool IsIndependent
		{
			// Read-only to callers; only Attach changes it, copying the value from the wrapper.
			get { return _IsIndependent; }
		}

		[Property(Text = "Обозначение", Category = "Характеристики")]
        [UgoProperty]
		public string Label
		{
			get { return _Label; }
			set
			{
				_Label = value;
				// The hook runs after the field is assigned, so overrides see the new label.
				OnLabelChanged();
			}
		}

	    protected virtual void OnLabelChanged()
	    {

	    }

	    [Property(Text = "Высота установки, мм", Category = "Характеристики")]
		public double Level	{
			get { return _Level; }
			
			set	{
				// The cached value is set before the wrapper is touched, so it changes even if the
				// drawing write fails; any exception is logged and not rethrown.
				try	{
					_Level = value;
                    using (IWsWoWrapper wo = ToolwareModule.AcadServices.WoFactory.NewWsWoWrapper())
				    {
				        // The wrapper must be bound to this object's AcId before Open, and it is
				        // closed before disposal.
				        wo.workWith(AcId);
				        wo.Open();
				        wo.HMounting = _Level;
				        wo.Close();
				    }
				} catch (System.Exception e) { ExceptionLogger.Log(e); }
			}
           
		}

	    /// <summary>
	    /// Updates only the in-memory height, with no write to the drawing object.
	    /// </summary>
	    internal void SetLevel(double value)
	    {
	        _Level = value;
	    }

		private double _Level;

		public override void Attach(IWsWoWrapper wo) {

			base.Attach(wo);
			// Runs after base.Attach, so the base state is in place before the height and
			// independence are copied.
			_Level = wo.HMounting;
			_IsIndependent = wo.Independence;
        }
		
		private string _Label = "-";

		
		private bool _IsIndependent = true;

	    /// <summary>
	    /// Starts at -1 until a value is assigned; GetDbId hands this value to the base class.
	    /// </summary>
	    private int _DbId = -1;

	    public override string GetTooltipString() {
		    // Without a database name, the tooltip falls back to the registered type name; an
		    // ArgumentException from the lookup gives the fixed text "Объект".
		    if (string.IsNullOrEmpty(Db.DbName)) {
				try	{
					var typeName = ToolwareModule.UgoTypes.GetTypeName(GetType());
	                
		            return typeName;
				} catch (System.ArgumentException) {
					return "Объект";
				}
		    }
		    return Db.DbName;
		}

		public override void OnSave(IWsWoWrapper wo) {

			// The tooltip is computed before base.OnSave, so the base save sees it already set.
			wo.TooltipString = GetTooltipString();
			base.OnSave(wo);
		}
		#endregion

        #region Отчеты
        [NoteField(Text="Уровень [Выноска]")]
        protected string LevelNote
        {
            get
            {
                var builder = new StringBuilder();
                // Three decimals, a point separator and no grouping. For example, Level 1250 gives
                // 1.25 and "1.250"; Level 12345 gives "12.345" with no group separator.
                System.Globalization.NumberFormatInfo myNfi = new System.Globalization.NumberFormatInfo();
                myNfi.NumberDecimalDigits = 3;
                myNfi.NumberDecimalSeparator = ".";
                myNfi.NumberGroupSeparator = "";
                double _lavel = this.Level * 0.001; // Из мм в метры
                builder.Append(_lavel.ToString("N", myNfi));
                return builder.ToString();
            }
        }

        [NoteField(Text = "Маркировка\\Обозначение [Выноска]")]
        protected string LabelNote
        {
            get
            {
                 return  Label;
            }
        }

        List<IDbSpecificationObject> IDbSpecificationObject.ChildReportObjects
        {
            // A new empty list is returned on every call, so the device reports no child objects.
            get { return new List<IDbSpecificationObject>(); }
        }

        /// <summary>
        /// Defaults to a quantity of 1 per device.
        /// </summary>
        private double _specCount = 1d;
        public double SpecCount
        {
            get { return _specCount; }
            set { _specCount = value; }
        }
        #endregion
	}
}
