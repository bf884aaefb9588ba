/*
 * Shows a small info window with a fixed title and a version string, and paints its border with an
 * image loaded from the Data\Images folder beside the executable.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace File_Marker.Windows
{
    public partial class About : Window
    {
        /// <summary>
        /// The caller must set this before the window loads, because Window_Loaded copies it into
        /// the version text.
        /// </summary>
        public string AppVersion = "";
        public About()
        {
            InitializeComponent();

            Classes.Methods method = new Classes.Methods();
            BitmapImage img = method.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\img.png");
            this.border1.Background = new ImageBrush(img);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.txtblTitle.Text = "Info";
            this.txtblVersion.Text = AppVersion;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
