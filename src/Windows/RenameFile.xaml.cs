/*
 * Dialog that asks for a new name. Before showing it, the caller sets AMessage4Message to the
 * current file name, and Window_Loaded then puts that name without its extension into textBox1. OK
 * stores non-empty text in renamed and closes with DialogResult true. Cancel closes with false and
 * leaves renamed null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using File_Marker.Data;
using File_Marker.Classes;
using File_Marker;


namespace File_Marker.Windows
{
    /// <summary>
    /// Логика взаимодействия для RenameFile.xaml
    /// </summary>
    public partial class RenameFile : Window
    {
        public string AMessage1Title
        {
            set
            {
                txtblMessage.Text = value;
            }

        }


        public string renamed;
        public Visibility AMessage2VisibleOK
        {
            set
            {
                btnOK.Visibility = value;
            }
        }
        public string AMessage4Message
        {
            set
            {
                txtblMessageBox.Text = value;
            }
        }

        public RenameFile()
        {
            InitializeComponent();
            Methods methods = new Methods();
            BitmapImage bitmap = methods.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\img.png");
            this.border1.Background = new ImageBrush(bitmap);
            BitmapImage bitmap2 = methods.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\lvimg.png");
            this.textBox1.Background = new ImageBrush(bitmap2);
        }

       


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string stg = txtblMessageBox.Text;
            int point = stg.LastIndexOf('.');
            if (point < 0)
            {
                this.textBox1.Text = stg;
                return;
            }
            // Example with report.txt: the last dot is at 6, so point becomes 7 and howmany is 3.
            // Removing the first 6 characters leaves .txt, and cutting that many characters from
            // the end gives report. For a.b.c only .c is removed, giving a.b.
            point++;
            string tst = stg;
            int howmany = tst.Length - point;
            tst = tst.Remove(0, tst.Length - howmany - 1);
            string newText = stg.Remove(stg.Length - tst.Length);
            this.textBox1.Text = newText;
        }


        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // With empty text the click does nothing and the window stays open.
            if (textBox1.Text != "")
            {
                this.renamed = textBox1.Text;
                this.DialogResult = true;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
