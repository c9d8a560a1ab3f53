/*
 * Loads a database image field lazily for each owner, turning stored bytes into an ImageSource on
 * first read and measuring its encoded size in kilobytes.
 */
using System;
using System.Windows.Media;
using System.Collections.Generic;

namespace Galmeria.Data
{
    public class DbImageSourceLazyLoadProperty : DbLazyLoadProperty<ImageSource>
    {
        private readonly Dictionary<object, int> _sizes = new Dictionary<object, int>();

        public DbImageSourceLazyLoadProperty(string fieldName, ImageSource defVal)
            : base(fieldName, defVal) {
        }

        public double GetSize(object owner) {
            var img = GetValue(owner);
            if (img == null)
                return 0;
            var bytes = Studio.ImageUtils.ConvertImageSourceToByteArray(img);
            if(bytes != null)
                return bytes.Length / 1024;
            return 0;
        }

        protected override ImageSource Convert(object getLazyField) {
            // Only an exact byte array is decoded; other values use the base cast.
            if (getLazyField != null && getLazyField.GetType() == typeof (byte[])) {
                return Studio.ImageUtils.ConvertByteArrayToImageSource((byte[])getLazyField);
            }
            return base.Convert(getLazyField);
        }
    }
}
