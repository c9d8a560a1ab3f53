/*
 * Describes a property-grid command button. Text, tooltip and enum image raise PropertyChanged
 * when set, and Click handlers run through InvokeClick. GetLogCommandName gives the handler's
 * method name for logging. It uses a type-and-tooltip label instead when there is no handler or
 * the handler lives in a compiler-generated class.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Galmeria.Studio.Forms
{
	public class PropertyGridButtonCommandItem : INotifyPropertyChanged
	{
		string _toolTip;
		System.Enum _image;
		string _text;

		/// <summary>
		/// Defaults to true, raises no change notification and is not carried over by Copy.
		/// </summary>
		bool _useLog = true;

		public bool UseLog
		{
			get
			{
				return _useLog;
			}
			set
			{
				_useLog = value;
			}
		}


		public string ToolTip
		{
			get
			{
				return _toolTip;
			}
			set
			{
				_toolTip = value;
				OnPropertyChanged( "ToolTip" );
			}
		}

		public System.Enum Image
		{
			get
			{
				return _image;
			}
			set
			{
				_image = value;
				OnPropertyChanged( "Image" );
			}
		}

		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
				OnPropertyChanged( "Text" );
			}
		}

        public event System.EventHandler<PropertyGridButtonEventArg> Click;

		public void InvokeClick( PropertyGridButtonEventArg args )
		{
			if ( Click != null )
				Click( this, args );
		}

		/// <summary>
		/// Copies only Image, Text and ToolTip, so the copy has no Click handlers and UseLog is
		/// back to true.
		/// </summary>
		public PropertyGridButtonCommandItem Copy()
		{
			var item = new PropertyGridButtonCommandItem();

			item.Image = this.Image;
			item.Text = this.Text;
			item.ToolTip = this.ToolTip;

			return item;
		}

        public PropertyGridButtonCommandItem()
        {
        }

		/// <summary>
		/// The text doubles as the tooltip.
		/// </summary>
		public PropertyGridButtonCommandItem( string text, System.Enum image )
		{
			this.Text = this.ToolTip = text;
			this.Image = image;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void OnPropertyChanged( string propertyName )
		{
			if ( PropertyChanged != null )
				PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
		}

		/// <summary>
		/// Click.Method is the method of the last handler in the delegate. Example: with no
		/// handler, type System.String and tooltip "Save", the result is "[System.String]Save"; a
		/// null type gives "[]Save".
		/// </summary>
		public string GetLogCommandName( System.Type objType )
		{
			if ( Click == null ||
				Click.Method.DeclaringType.GetCustomAttributes( typeof( CompilerGeneratedAttribute ), true ).Length > 0
				)
			{
				return $"[{(objType == null ? null : objType.FullName)}]{ToolTip}";
			}
			else
			{
				return Click.Method.Name;
			}
		}
	}
}
