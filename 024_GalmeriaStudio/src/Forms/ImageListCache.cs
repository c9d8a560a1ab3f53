/*
 * Wraps an ImageList so each Image instance is added once, returning its existing index on
 * repeats.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Galmeria.Studio.Forms {
	internal class ImageListCache {
		private ImageList _imageList;
		private Dictionary<Image, int> _dictionary = new Dictionary<Image, int>();
		public ImageListCache(ImageList imageList) {
			_imageList = imageList;
		}
		public ImageList ImageList { get { return _imageList; } }
		public int Add(Image image) {
			if (_dictionary.ContainsKey(image)) return _dictionary[image];
			// Index equals the count before adding: with three images stored, the new one gets 3.
			int value = _imageList.Images.Count;
			_dictionary.Add(image, value);
			_imageList.Images.Add(image);
			return value;
		}
	}
}
