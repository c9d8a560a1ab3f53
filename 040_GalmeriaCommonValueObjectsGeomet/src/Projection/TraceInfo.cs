/*
 * Writes trace lines tagged with the calling file's name and member name.
 */
using System.Diagnostics;

namespace Galmeria.Common.ValueObjects.Geometry.Projection {
	public static class TraceInfo {
		/// <summary>
		/// Calls are removed unless the calling build defines DEBUG, so their arguments are not
		/// evaluated either.
		/// </summary>
		[Conditional( "DEBUG" )]
		public static void Log( string message, [System.Runtime.CompilerServices.CallerFilePath] string filePath = "", [System.Runtime.CompilerServices.CallerMemberName] string methodName = "" ) {
			// The file name without extension serves as the class name, e.g. src/Scene.cs gives
			// Scene.
			var className = Path.GetFileNameWithoutExtension( filePath );
			Trace.WriteLine( $"[{className}.{methodName}] {message}" );
		}
	}
}
