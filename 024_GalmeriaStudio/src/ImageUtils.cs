using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Galmeria.Studio
{

    /// <summary>
    /// Class to interact with images.
    /// </summary>
    public class ImageUtils
    {

        /// <summary>
        /// Keyed by the source's hash code, and entries are never removed. A later call with the
        /// same source returns the cached Bitmap instance itself.
        /// </summary>
        private static readonly Dictionary<int, Bitmap> BitmapSourceToBitmapCache = new Dictionary<int, Bitmap>();

        /// <summary>
        /// The source each cached bitmap was made from, so that equal hash codes of different
        /// sources are told apart.
        /// </summary>
        private static readonly Dictionary<int, System.WeakReference> BitmapSourceKeys = new Dictionary<int, System.WeakReference>();


        /// <summary>
        /// Converts bitmap source to bitmap.
        /// </summary>
        /// <param name="srs">Source.</param>
        /// <returns>Bitmap.</returns>
        public static Image BitmapSourceToBitmap(ImageSource srs)
        {
            // A source that is not a BitmapSource becomes null, so the result is null.
            return BitmapSourceToBitmap(srs as BitmapSource);
        }

        /// <summary>
        /// Converts bitmap source to bitmap.
        /// </summary>
        /// <param name="srs">Source.</param>
        /// <returns>Bitmap.</returns>
        public static Image BitmapSourceToBitmap(BitmapSource srs)
        {
            if (srs == null)
            {
                return null;
            }

            Bitmap myBitmap;
            System.WeakReference cached;
            if (!BitmapSourceToBitmapCache.TryGetValue(srs.GetHashCode(), out myBitmap)
                || !BitmapSourceKeys.TryGetValue(srs.GetHashCode(), out cached)
                || !ReferenceEquals(cached.Target, srs))
            {
                using (MemoryStream outStream = new MemoryStream())
                {
                    BitmapEncoder enc = new BmpBitmapEncoder();
                    enc.Frames.Add(BitmapFrame.Create(srs));
                    enc.Save(outStream);
                    outStream.Position = 0;
                    byte[] buffer = new byte[outStream.Length];
                    outStream.Read(buffer, 0, (int)outStream.Length);
                    int pixelOffset = System.BitConverter.ToInt32(buffer, 10);

                    myBitmap = new Bitmap(srs.PixelWidth, srs.PixelHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    for (int i = 0; i < srs.PixelHeight; i++)
                    {
                        for (int j = 0; j < srs.PixelWidth; j++)
                        {
                            // Four bytes per pixel in B, G, R, A order. For width 10, the pixel at
                            // row 1, column 2 starts 1*10*4 + 2*4 = 48 bytes past the pixel data offset.
                            int index = pixelOffset + (i * srs.PixelWidth * 4) + (j * 4);
                            int B = buffer[index];
                            int G = buffer[index + 1];
                            int R = buffer[index + 2];
                            int A = buffer[index + 3];

                            // BMP rows are stored bottom-up, so buffer row i is written to bitmap
                            // row PixelHeight - i - 1.
                            myBitmap.SetPixel(j, srs.PixelHeight - i - 1, System.Drawing.Color.FromArgb(A, R, G, B));
                        }
                    }
                }
                BitmapSourceToBitmapCache[srs.GetHashCode()] = myBitmap;
                BitmapSourceKeys[srs.GetHashCode()] = new System.WeakReference(srs);
            }

            return myBitmap;
        }

        /// <summary>
        /// Сonverts the picture in a byte array.
        /// </summary>
        /// <param name="imageToConvert">Picture.</param>
        /// <returns>Byte array.</returns>
        public static byte[] ConvertImageSourceToByteArray(ImageSource imageToConvert)
        {
            return ConvertImageSourceToByteArray(imageToConvert as BitmapSource);
        }

        /// <summary>
        /// Convert image source to byte array.
        /// </summary>
        /// <param name="imageToConvert">Image to convert.</param>
        /// <returns>Byte array.</returns>
        public static byte[] ConvertImageSourceToByteArray(BitmapSource imageToConvert)
        {
            // Any failure, including a null or non-bitmap source, returns null instead of
            // throwing. Success gives PNG-encoded bytes.
            byte[] ba = null;
            try
            {
                MemoryStream ms = new MemoryStream();
                PngBitmapEncoder pngBitmapEncoder = new PngBitmapEncoder();
                BitmapFrame frame = BitmapFrame.Create(imageToConvert);
                pngBitmapEncoder.Frames.Add(frame);
                pngBitmapEncoder.Save(ms);
                ba = ms.ToArray();
            }
            catch (System.Exception)
            {
            }

            return ba;
        }

        /// <summary>
        /// It translates byte array to the picture.
        /// </summary>
        /// <param name="myByteArray">Byte array.</param>
        /// <returns>Picture.</returns>
        public static ImageSource ConvertByteArrayToImageSource(byte[] myByteArray)
        {
            if (myByteArray==null)
	        {
		        return null;
	        }
            // The stream stays open because, with BitmapCacheOption.Default, the decoder may read
            // pixels from it after this returns. Only the first frame is returned, and bytes that
            // are not PNG throw.
            MemoryStream ms = new MemoryStream(myByteArray, 0, myByteArray.Length);
            PngBitmapDecoder decoder = new PngBitmapDecoder(ms, BitmapCreateOptions.None, BitmapCacheOption.Default);
            return decoder.Frames[0];
        }
    }
}
