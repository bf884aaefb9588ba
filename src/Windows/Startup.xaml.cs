/*
 * Shows the license texts and reports the user's choice through DialogResult, where OK gives true
 * and Cancel gives false. Its border and text box are painted with images from Data\Images.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace File_Marker.Windows
{
    public partial class StartUp : Window
    {
        string gpl = "";
        public StartUp()
        {
            InitializeComponent();

            Classes.Methods method = new Classes.Methods();
            BitmapImage img = method.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\img.png");
            this.border1.Background = new ImageBrush(img);

            BitmapImage lvimg = method.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\lvimg.png");
            this.richTextBox1.Background = new ImageBrush(lvimg);
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult lets the caller of ShowDialog read true.
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Builds the text as four paragraphs, a heading followed by its text, twice; each text
            // is read from the Data folder beside the executable.
            gpl = "1.License";
            this.richTextBox1.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(gpl)));
            // File.ReadAllText throws if the file is missing, and nothing here catches it, so the
            // exception leaves the Loaded handler.
            gpl = File.ReadAllText(System.Windows.Forms.Application.StartupPath + "\\Data\\License.txt");
            this.richTextBox1.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(gpl)));
            gpl = "2.GNU GENERAL PUBLIC LICENSE";
            this.richTextBox1.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(gpl)));
            gpl = File.ReadAllText(System.Windows.Forms.Application.StartupPath + "\\Data\\gpl.txt");
            this.richTextBox1.Document.Blocks.Add(new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(gpl)));
        }
    }
}
