// Replacement for the shared WPF helper library: converting GDI+ bitmaps to WPF images.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace WPFSharedFiles
{
    /// <summary>
    /// Converts GDI+ bitmaps to WPF bitmaps.
    /// </summary>
    public static class ImageConversionHelper
    {
        /// <summary>
        /// A frozen copy of the bitmap, so it can be made on any thread and used on the UI thread.
        /// </summary>
        public static BitmapSource GdiPlusBitmapToWpfBitmap(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Bmp);
                stream.Position = 0;
                var frame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                frame.Freeze();
                return frame;
            }
        }
    }
}
