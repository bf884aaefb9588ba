/*
 * A modal message dialog whose title, message, button visibility and tooltip texts are set through
 * write-only properties, over a background image loaded from the application's folder. OK closes
 * the window with a DialogResult of true and Cancel with false, and Attention builds one with only
 * OK visible and shows it modally.
 */
using System.Windows;
using System.Windows.Controls;
using File_Marker.Classes;

namespace File_Marker.Windows
{
    public partial class Message : Window
    {

        public Message()
        {
            this.InitializeComponent();

            // insert code required on object creation below this point.

            Methods _Methods = new Methods();

            // The image path is built from the folder of the running executable, so the image file
            // has to sit under Data\Images next to it.
            System.Windows.Media.Imaging.BitmapImage _BitmapImage = _Methods.GetImage(System.Windows.Forms.Application.StartupPath + @"\Data\Images\img.png");
            border1.Background = new System.Windows.Media.ImageBrush(_BitmapImage);
        }

        /// <summary>
        /// These setters write straight into the named controls, so they can be set in an object
        /// initializer before showing, but nothing can be read back.
        /// </summary>
        public string AMessage1Title{set{txtblMessage.Text = value;}}
        public Visibility AMessage2VisibleOK { set { btnOK.Visibility = value; } }
        public Visibility AMessage3VisibleCancel { set { btnCancel.Visibility = value; } }
        public string AMessage4Message { set { txtblMessageBox.Text = value; } }
        public string AMessage5OKToolTip { set { txtblOKToolTip.Text = value; } }
        public string AMessage6CancelToolTip { set { txtblCancelToolTip.Text = value; } }

        /// <summary>
        /// Shows text under the "Attention" title with the OK button alone.
        /// </summary>
        public static void Attention(Window owner, string text)
        {
            Message mes = new Message
            {
                Owner = owner,
                AMessage4Message = text,
                AMessage1Title = "Attention",
                AMessage3VisibleCancel = Visibility.Collapsed
            };
            mes.ShowDialog();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // On a window opened with ShowDialog, setting DialogResult is what hands true or false
            // back to the caller of ShowDialog.
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
