/*
 * Runs when a user creates a data object and asks them to choose an image. A chosen image is
 * stored in the object's "Image" field, and the bare file name goes into "Text". If no image is
 * chosen, the object is left untouched.
 */
namespace Galmeria.Data {
	using Galmeria.Kit;
	using Galmeria.Studio;
	using Galmeria.Studio.Forms;
	using Galmeria.Studio.Tree;
	using Galmeria.Studio.Utils;
	using System.Runtime.CompilerServices;
	using System.Windows;

	internal class DbImagesInit : IDbObjectUserCreateInitializator {
		public void Init(IDataObject obj) {
			string fileName;
			var image = DbFileImageEditor.ChoseImage(out fileName);
			if (image != null) {
				obj.DataType.DataFieldsPrimitive["Image"].SetValue(obj, image);
				// Only the file name is kept, e.g. "C:\img\a.png" becomes "a.png".
				obj.DataType.DataFieldsPrimitive["Text"].SetValue(obj, System.IO.Path.GetFileName(fileName));
			}
		}
	}
}
