namespace Galmeria.Studio.Forms.Docking
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Plugin Resource Helper
	/// </summary>
	public class ResourceHelper
	{
		#region Static Area

		/// <summary>
		/// Load a plugin icon
		/// </summary>
		/// <param name="assemblyType">Assembly type</param>
		/// <param name="iconName">Name of the icon to load</param>
		/// <returns></returns>
		public static Icon LoadIcon( Type assemblyType, string iconName )
		{
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly( assemblyType );
			// GetManifestResourceStream returns null when no resource has this exact,
			// case-sensitive name, and the Icon constructor then throws.
			System.IO.Stream stream = assembly.GetManifestResourceStream( iconName );
			Icon icon = new Icon( stream );
			return icon;			
		}

		/// <summary>
		/// Load a plugin icon
		/// </summary>
		/// <param name="assemblyType">Assembly type</param>
		/// <param name="iconName">Name of the icon to load</param>
		/// <param name="iconSize"></param>
		/// <returns></returns>
		public static Icon LoadIcon( Type assemblyType, string iconName, Size iconSize )
		{
			Icon stockIcon		= LoadIcon( assemblyType, iconName );
			// The Icon constructor picks the image inside the icon that best matches iconSize.
			Icon resizedIcon	= new Icon( stockIcon, iconSize );
			return resizedIcon;			
		}

		/// <summary>
		/// Load a plugin bitmap
		/// </summary>
		/// <param name="assemblyType">Assembly type</param>
		/// <param name="imageName"></param>
		/// <returns></returns>
		public static Bitmap LoadBitmap( Type assemblyType, string imageName )
		{
			// The point is ignored because makeTransparent is false.
			return LoadBitmap( assemblyType, imageName, false, new Point( 0, 0 ) );
		}

		/// <summary>
		/// Load a plugin bitmap with an extra parameter to define a transparent pixel.
		/// </summary>
		/// <param name="assemblyType">Assembly type</param>
		/// <param name="imageName"></param>
		/// <param name="transparentPixel"></param>
		/// <returns></returns>
		public static Bitmap LoadBitmap( Type assemblyType, string imageName, Point transparentPixel )
		{
			return LoadBitmap( assemblyType, imageName, true, transparentPixel );
		}

		/// <summary>
		/// load a plugin bitmap strip into an ImageList
		/// </summary>
		/// <param name="assemblyType">Assembly type</param>
		/// <param name="imageName"></param>
		/// <param name="imageSize"></param>
		/// <returns></returns>
		public static ImageList LoadBitmapStrip( Type assemblyType, string imageName, Size imageSize )
		{
			return LoadBitmapStrip( assemblyType, imageName, imageSize, false, new Point( 0, 0 ) );
		}

		/// <summary>
		/// load a plugin bitmap strip into an ImageList with an extra parameter to define a transparent pixel
		/// </summary>
		/// <param name="assemblyType">Assembly type</param>
		/// <param name="imageName"></param>
		/// <param name="imageSize"></param>
		/// <param name="transparentPixel"></param>
		/// <returns></returns>
		public static ImageList LoadBitmapStrip( Type assemblyType, string imageName, Size imageSize, Point transparentPixel )
		{
			return LoadBitmapStrip( assemblyType, imageName, imageSize, true, transparentPixel );
		}

		/// <summary>
		/// load a Bitmap from a resource stream and optionally make it transparent.
		/// </summary>
		/// <param name="assemblyType">Assembly type</param>
		/// <param name="imageName"></param>
		/// <param name="makeTransparent"></param>
		/// <param name="transparentPixel"></param>
		/// <returns></returns>
		protected static Bitmap LoadBitmap( Type assemblyType, string imageName, bool makeTransparent, Point transparentPixel )
		{
			System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly( assemblyType );
			System.IO.Stream stream = assembly.GetManifestResourceStream( imageName );

			Bitmap bitmap = new Bitmap( stream );

			if ( makeTransparent )
			{
				// The colour at this pixel becomes transparent wherever it occurs in the bitmap.
				// The point must lie inside the bitmap, or GetPixel throws.
				Color backColor = bitmap.GetPixel( transparentPixel.X, transparentPixel.Y );
				bitmap.MakeTransparent( backColor );
			}

			return bitmap;			
		}

		/// <summary>
		/// load a Bitmap from a resource stream and optionally make it transparent.
		/// </summary>
		/// <param name="assemblyType">Assembly type</param>
		/// <param name="imageName"></param>
		/// <param name="imageSize"></param>
		/// <param name="makeTransparent"></param>
		/// <param name="transparentPixel"></param>
		/// <returns></returns>
		protected static ImageList LoadBitmapStrip( Type assemblyType, string imageName, Size imageSize, bool makeTransparent, Point transparentPixel )
		{
			ImageList imageList = new ImageList();
			try
			{
				// This must be set before AddStrip, which cuts the strip into tiles of this size.
				// For example, a 64x16 strip with a 16x16 size gives 4 images. A strip whose width
				// is not a multiple of the tile width, or whose height differs, makes AddStrip
				// throw.
				imageList.ImageSize = imageSize;

				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly( assemblyType );
				System.IO.Stream stream = assembly.GetManifestResourceStream( imageName );

				Bitmap bitmap = new Bitmap( stream );

				if ( makeTransparent )
				{
					Color backColor = bitmap.GetPixel( transparentPixel.X, transparentPixel.Y );
					bitmap.MakeTransparent( backColor );
				}

				imageList.Images.AddStrip( bitmap );

			}
			catch ( Exception e )
			{
				// Any failure is logged and not rethrown, so the caller still gets an ImageList,
				// possibly with no images.
				Utils.ExceptionLogger.Log( e );
			}

			return imageList;			
		}

		#endregion

	}
}
