using System;
using System.Windows.Media.Imaging;

namespace File_Marker.Classes
{
    class Methods
    {
        /// <summary>
        /// Loads an image Accepted file types: "JPG|GIF|PNG|JPEG
        /// </summary>
        /// <param name="path">Images Path</param>
        /// <returns>Return a BitmapImage to be loaded to an Image etc.</returns>
        public BitmapImage GetImage(string path)
        {
            // Decodes at 150 by 150 pixels, so the image is always a thumbnail-sized bitmap;
            // frozen so it can be shared across threads and brushes.
            BitmapImage photoBitMap = new BitmapImage();
            photoBitMap.BeginInit();
            photoBitMap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.None;
            photoBitMap.UriSource = new Uri(path);
            photoBitMap.DecodePixelHeight = 150;
            photoBitMap.DecodePixelWidth = 150;
            photoBitMap.EndInit();
            // After Freeze the image cannot be changed; callers must treat it as read-only.
            photoBitMap.Freeze();
            return photoBitMap;
        }

        

    }
}
