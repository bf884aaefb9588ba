/*
 * A modal folder picker: a tree lists the Desktop folder and each logical drive, and the chosen
 * path is kept in a text box and handed back through SelectedPath. Every node's Tag holds its full
 * path, and a node not yet expanded carries the shared placeholder dNode as its only child, which
 * folder_Expanded swaps for the real subfolders on first expansion. Clicking a node toggles it and
 * copies its path into the text box. Select copies the text box into SelectedPath and closes with
 * true, Cancel closes with false, and Create Folder adds a numbered folder under the text-box
 * path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using File_Marker.Classes;

namespace File_Marker.Windows
{
    public partial class PKExplorer : Window
    {
        public PKExplorer()
        {
            this.InitializeComponent();

            // insert code required on object creation below this point.

            Methods _Methods = new Methods();

            System.Windows.Media.Imaging.BitmapImage _BitmapImage = _Methods.GetImage(System.Windows.Forms.Application.StartupPath + @"\Data\Images\img.png");
            brdrAll.Background = new System.Windows.Media.ImageBrush(_BitmapImage);

            // The same image backs both the path text box and the tree.
            System.Windows.Media.Imaging.BitmapImage _BitmapImageTextBox = _Methods.GetImage(System.Windows.Forms.Application.StartupPath + @"\Data\Images\lvimg.png");
            txtbxPath.Background = new System.Windows.Media.ImageBrush(_BitmapImageTextBox);
            tvExplorer.Background = new System.Windows.Media.ImageBrush(_BitmapImageTextBox);
        }
        /// <summary>
        /// A null placeholder child; folder_Expanded recognises an unloaded node by finding this
        /// value at index 0.
        /// </summary>
        object dNode = null;

        /// <summary>
        /// Filled by tree clicks and by Select; the caller reads it after ShowDialog returns true.
        /// </summary>
        public string SelectedPath { get; set; }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = new TreeViewItem();

            // Header and Tag both get the Desktop path with a trailing backslash, and the text box
            // starts on the same path.
            item.Header = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\";
            item.Tag = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\";
            item.FontWeight = FontWeights.Normal;

            item.Items.Add(dNode);
            item.Expanded += new RoutedEventHandler(folder_Expanded);
            tvExplorer.Items.Add(item);

            // Each drive root, such as "C:\", becomes a top-level node with the placeholder so it
            // can be expanded.
            foreach (string s in System.IO.Directory.GetLogicalDrives())
            {
                TreeViewItem item1 = new TreeViewItem();
                item1.Header = s;
                item1.Tag = s;
                item1.FontWeight = FontWeights.Normal;

                item1.Items.Add(dNode);
                item1.Expanded += new RoutedEventHandler(folder_Expanded);
                tvExplorer.Items.Add(item1);
            }            

            txtbxPath.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "\\";
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Whatever the text box holds, including text the user typed, becomes the result,
                // not only paths picked in the tree.
                SelectedPath = txtbxPath.Text;
            }
            catch
            {
            }
            this.DialogResult = true;
            this.Close();
        }
        private void btnCreateFolder_Click(object sender, RoutedEventArgs e)
        {
            string activedir = txtbxPath.Text;

            // Tries "New Folder0" through "New Folder100" and creates the first that does not
            // exist; if all 101 exist, nothing is created.
            // A path that is invalid or cannot be written to is reported, and nothing is created.
            try
            {
                for (int i = 0; i <= 100; i++)
                {
                    // With the text box at "C:\Data", this tries "C:\Data\New Folder0" first, then
                    // "New Folder1" if that exists.
                    string newFolder = System.IO.Path.Combine(activedir, "New Folder" + i.ToString());
                    if (!System.IO.Directory.Exists(newFolder))
                    {
                        System.IO.Directory.CreateDirectory(newFolder);

                        // The new node goes under the selected tree node; with nothing selected,
                        // the folder is still created on disk but gets no node.
                        TreeViewItem item1 = (TreeViewItem)tvExplorer.SelectedItem;
                        TreeViewItem item = new TreeViewItem();

                        item.Header = "New Folder" + i.ToString();
                        item.Tag = newFolder;
                        item.FontWeight = FontWeights.Normal;
                        item.Items.Add(dNode);
                        item.Expanded += new RoutedEventHandler(folder_Expanded);
                        if (item1 != null)
                        {
                            item1.Items.Add(item);
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Message.Attention(this, ex.Message);
            }
        }

        private void folder_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItem item = (TreeViewItem)sender;
            // Only a node still holding the placeholder is filled, so a second expansion keeps the
            // children already loaded.
            if (item.Items.Count > 0 && item.Items[0] == dNode)
            {
                string fullpath = item.Tag.ToString();
                item.Items.Clear();

                // If listing fails, the node stays empty because the placeholder is already gone,
                // and later expansions do not try again.
                try
                {
                    foreach (string s in System.IO.Directory.GetDirectories(fullpath))
                    {
                        TreeViewItem subitem = new TreeViewItem();
                        // The header is the text after the last backslash, so "C:\Data\Music"
                        // shows as "Music".
                        subitem.Header = s.Substring(s.LastIndexOf("\\") + 1);
                        subitem.Tag = s;
                        subitem.FontWeight = FontWeights.Normal;
                        subitem.Items.Add(dNode);
                        subitem.Expanded += new RoutedEventHandler(folder_Expanded);
                        item.Items.Add(subitem);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void tvExplorer_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // With no selected node, item is null and the resulting exception is swallowed here.
            try
            {
                TreeViewItem item = (TreeViewItem)tvExplorer.SelectedItem;
                if (item.IsExpanded)
                {
                    item.IsExpanded = false;
                    SelectedPath = item.Tag.ToString();
                    txtbxPath.Text = SelectedPath;
                }
                else
                {
                    // Setting IsExpanded can raise Expanded as well; the placeholder check makes
                    // whichever of that and the direct call below runs second do nothing.
                    item.IsExpanded = true;
                    SelectedPath = item.Tag.ToString();
                    txtbxPath.Text = SelectedPath;
                    folder_Expanded(item, e);
                }
            }
            catch
            {

            }
        }

        private void txtbxPath_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The tooltip text is refreshed from the box on each mouse move, so it shows the
            // current path.
            txtblPathToolTip.Text = txtbxPath.Text;
        }
    }
}
