/*
 * Dialog that edits an existing CategoriesFM. Before showing the window the caller must assign cfm
 * with its name, image path and both lists set, because Window_Loaded copies them into the
 * controls: folders into comboBox1, filters into comboBox2, and the image file name back into
 * comboBox3. Filters are added and removed as in AddCollection, while folders are shown but not
 * edited here. btnSave_Click rebuilds every field of cfm from the controls and closes with
 * DialogResult true. Closing with btnClose_Click returns false and leaves cfm unchanged.
 */
using File_Marker.Classes;
using File_Marker.Data;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace File_Marker.Windows
{
    /// <summary>
    /// Логика взаимодействия для EditCollection.xaml
    /// </summary>
    public partial class EditCollection : Window
    {
        /// <summary>
        /// Must hold non-null folder and filter lists and an image path by the time Window_Loaded
        /// runs.
        /// </summary>
        public CategoriesFM cfm = new CategoriesFM();
        private ArrayList imgs = new ArrayList();
        public EditCollection()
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


            textBox1.Text = cfm.A1DCname;
            foreach (string d in cfm.A3DCFolders)
            {
                comboBox1.Items.Add(d);
            }
            foreach (string d in cfm.A4DCFilters)
            {
                comboBox2.Items.Add(d);
            }
            comboBox1.SelectedIndex = 0;
            comboBox2.SelectedIndex = 0;

            DirectoryInfo d1 = new DirectoryInfo(@System.Windows.Forms.Application.StartupPath + "\\Data\\CatImages");
            FileInfo[] Files = d1.GetFiles("*.png");
            foreach (FileInfo file in Files)
            {
                imgs.Add(file.Name);
                comboBox3.Items.Add(file.Name);
            }
            // Turns the stored full path back into a bare file name. For example, the startup
            // folder plus \Data\CatImages\star.png becomes star.png, which is then looked up among
            // the listed files.
            string stg = cfm.A2DCimg.Replace(System.Windows.Forms.Application.StartupPath, "");
            stg = stg.Replace("\\Data\\CatImages\\", "");
            // imgs and comboBox3 were filled in the same order, so an index in imgs is also the
            // matching combo index. A file that is no longer in CatImages gives -1, which leaves
            // nothing selected.
            comboBox3.SelectedIndex = imgs.IndexOf(stg);
        
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }


        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            cfm.A1DCname = textBox1.Text;
            // comboBox3.Text is the selected file name, so the path is rebuilt in the same form
            // that AddCollection stores.
            cfm.A2DCimg = System.Windows.Forms.Application.StartupPath + "\\Data\\CatImages\\" + comboBox3.Text;
            ArrayList al = new ArrayList();
            for (int i = 0; i <= comboBox2.Items.Count - 1; i++)
            {
               al.Add(comboBox2.Items[i].ToString());
            }
            cfm.A4DCFilters = al;

            ArrayList al2 = new ArrayList();

            // Folders are copied back unchanged from comboBox1, which this window fills only from
            // cfm.
            for (int i = 0; i <= comboBox1.Items.Count - 1; i++)
            {
                al2.Add(comboBox1.Items[i].ToString());
            }
            cfm.A3DCFolders = al2;
           
                this.DialogResult = true;
            this.Close();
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


        private void btnAddFilter_Click(object sender, RoutedEventArgs e)
        {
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

        private void comboBox3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
                 Methods methods = new Methods();
                 BitmapImage bitmap = methods.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\CatImages\\" + comboBox3.SelectedItem.ToString());
                 this.image1.Source = bitmap;
        }
    }
}
