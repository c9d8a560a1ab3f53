/*
 * Shortens a type's full-name string to its last dotted segment for display, keeping any
 * generic-argument text that starts at '[' intact. One shared instance is exposed through
 * Instance, and converting back throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Runtime.CompilerServices;

namespace Galmeria.Wpf.Diagnostics
{
	internal class DiagnosticsClassConvert : IValueConverter
	{
		private static DiagnosticsClassConvert _instance = new DiagnosticsClassConvert(); 

		public static DiagnosticsClassConvert Instance
		{
			get { return _instance; }
		}
		#region IValueConverter Members

		public object Convert( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			if( value == null )
				return null;
		  string fullName = (string) value;
		  int i = fullName.IndexOf("[");
            if (fullName.LastIndexOf(".") == -1)
                return fullName;
			if( i < 0 )
				return fullName.Substring( fullName.LastIndexOf( "." ) + 1 );
		  // The backward search covers only the text before '[', so dots inside generic arguments
		  // are skipped. For example, "A.B.List`1[C.D]" has '[' at 10 and its last earlier dot at
		  // 3, which gives "List`1[C.D]".
		  return fullName.Substring(fullName.LastIndexOf(".", i, i) + 1);
		}

		public object ConvertBack( object value, Type targetType, object parameter, System.Globalization.CultureInfo culture )
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
