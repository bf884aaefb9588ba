/*
 * Dialog that builds a new CategoriesFM from user input. The constructor paints backgrounds from
 * Data\Images, Window_Loaded fills the image picker with the .png files in Data\CatImages, and the
 * filter buttons edit comboBox2's items in place. btnAdd_Click copies the name, the chosen image
 * path and the filter items into the public cfm field, then closes with DialogResult true, which
 * tells the caller to read cfm. Closing with btnClose_Click returns false and leaves cfm unfilled.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using File_Marker.Data;
using File_Marker.Classes;

namespace File_Marker.Windows
{
    /// <summary>
    /// Interaction logic for AddCollection.xaml
    /// </summary>
    public partial class AddCollection : Window
    {
        /// <summary>
        /// Filled only by btnAdd_Click; until then all four of its properties are null.
        /// </summary>
        public CategoriesFM cfm = new CategoriesFM();
        private ArrayList imgs = new ArrayList();
        public AddCollection()
        {
            InitializeComponent();

            Methods methods = new Methods();
            BitmapImage bitmap = methods.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\img.png");
            this.border1.Background = new ImageBrush(bitmap);
            BitmapImage bitmap2 = methods.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\lvimg.png");
            this.textBox1.Background = new ImageBrush(bitmap2);

            this.comboBox2.Background = new ImageBrush(bitmap2);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            textBox1.Text = "Name";
            comboBox1.Items.Add("All");
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;

            DirectoryInfo d = new DirectoryInfo(@System.Windows.Forms.Application.StartupPath + "\\Data\\CatImages");
            // Only .png files are offered. Setting index 0 below raises
            // comboBox3_SelectionChanged, which shows the first image as a preview.
            FileInfo[] Files = d.GetFiles("*.png");
            foreach (FileInfo file in Files)
            {
                imgs.Add(file.Name);
                comboBox3.Items.Add(file.Name);
            }
            comboBox3.SelectedIndex = 0;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            cfm.A1DCname = textBox1.Text;
            // Stores the full path, for example the startup folder plus \Data\CatImages\star.png.
            // EditCollection strips this same prefix off again to reselect the file.
            cfm.A2DCimg = System.Windows.Forms.Application.StartupPath + "\\Data\\CatImages\\" + comboBox3.Text;
            ArrayList al = new ArrayList();
            for (int i = 0; i <= comboBox2.Items.Count - 1; i++)
            {
                al.Add(comboBox2.Items[i].ToString());
            }
            cfm.A4DCFilters = al;

            ArrayList al2 = new ArrayList();
           
                // A new category always starts with the single folder entry "All", which matches
                // what comboBox1 displays.
                al2.Add("All");
            cfm.A3DCFolders = al2;

            this.DialogResult = true;
            this.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }


        private void btnAddFilter_Click(object sender, RoutedEventArgs e)
        {
            // Empty text is ignored, and an entry already in the list is not added a second time,
            // so filters added here contain no duplicates.
            if (comboBox2.Text != "")
            {
                string item = comboBox2.Text;
                if (!comboBox2.Items.Contains(item))
                {
                    comboBox2.Items.Add(item);
                }
                comboBox2.Text = "";
            }
        }

        private void btnDeleteFilter_Click(object sender, RoutedEventArgs e)
        {
            if (comboBox2.Text != "")
            {
                string item = comboBox2.Text;
                int index = comboBox2.Items.IndexOf(item);
                if (index >= 0)
                    comboBox2.Items.RemoveAt(index);
            }
            comboBox2.Text = "";
        }

        private void comboBox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Methods methods = new Methods();
            BitmapImage bitmap = methods.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\CatImages\\" + comboBox3.SelectedItem.ToString());
            this.image1.Source = bitmap;
        }
    }
}
