using System;

namespace File_Marker.Classes
{
  using File_Marker;
    using System.Windows.Media.Imaging;

    class Methods
    {
        /// <summary>
        /// With OnLoad the whole file is read during EndInit, so the image file is not held open
        /// afterwards.
        /// </summary>
        public BitmapImage GetImage(string ImagePath)
        {
            BitmapImage Img = new BitmapImage();
            Img.BeginInit();
            Img.UriSource = new System.Uri(ImagePath, UriKind.Relative);
            Img.CacheOption = BitmapCacheOption.OnLoad;
            Img.EndInit();
            return Img;
        }

    }
}
