/*
 * Runs the main window of a file tracker that groups folders into collections, each with file-name
 * filters, and keeps per-folder records of files with viewed marks, ratings and brush colours.
 * Window placement and a first-run flag live in Data\app.xml, and the collection list lives in
 * Data\categories.xml. Each folder's file records go in a data file named folder + "\FM" +
 * collection name + ".xml". Choosing a collection binds its folder list; choosing a folder loads
 * its data file or scans it through a background worker, whose finish is awaited by pumping
 * messages. The shared files list feeds PrintFiles, and the edit handlers rewrite the selected
 * folder's data file from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using File_Marker.Classes;
using File_Marker.Data;
using File_Marker.Windows;

namespace File_Marker
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Loads and saves the app settings, the collection list and the per-folder file records as
        /// XML.
        /// </summary>
        XMLMethods xmlmth = new XMLMethods();
        /// <summary>
        /// Used here only to load the background images.
        /// </summary>
        Methods mth = new Methods();
        /// <summary>
        /// Collections as loaded by FolderFiles; in memory their image paths carry the startup-path
        /// prefix, which is stripped before each save.
        /// </summary>
        List<CategoriesFM> categories = new List<CategoriesFM>();
        /// <summary>
        /// Collection last chosen in lstbxCategories; its filters drive every scan and its name is
        /// part of each data file name.
        /// </summary>
        CategoriesFM cfmSelected = new CategoriesFM();
        /// <summary>
        /// Window placement and the first-run flag, read in the constructor and written on close.
        /// </summary>
        AppData appdata = new AppData();
        /// <summary>
        /// File records shown in lstbxFiles: one folder's records, or the merged records of all
        /// folders when "All" is chosen.
        /// </summary>
        List<FileFM> files = new List<FileFM>();

        public MainWindow()
        {
            InitializeComponent();

            // Without a settings file, defaults are written at once so the next start finds one;
            // mStartUp false makes Window_Loaded show the StartUp dialog.
            if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\Data\\app.xml"))
            {
                appdata.mTop = 0;
                appdata.mLeft = 0;
                appdata.mHeigth = 578;
                appdata.mWidth = 586;
                appdata.mStartUp = false;
                xmlmth.SerializeToXMLSingle(appdata);
            }
            else
            {appdata = xmlmth.DeserializeFromXMLSingle();}

            // Applied before the window first shows, so it reopens where it was last closed.
            Top = appdata.mTop;
            Left = appdata.mLeft;
            Width = appdata.mWidth;
            Height = appdata.mHeigth;

            // Images are read from Data\Images next to the executable; the same list image backs
            // all three list boxes.
            BitmapImage img = mth.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\img.png");
            this.border1.Background = new ImageBrush(img);

            BitmapImage lvimg = mth.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\lvimg.png");
            this.lstbxCategories.Background = new ImageBrush(lvimg);
            this.lstbxFolders.Background = new ImageBrush(lvimg);
            this.lstbxFiles.Background = new ImageBrush(lvimg);
        }

       private void Window_Loaded(object sender, RoutedEventArgs e)
       {
            // The StartUp dialog appears only until it is accepted once; acceptance is saved at
            // once so later launches skip it.
            if (!appdata.mStartUp )
            {
                
                StartUp startup = new StartUp();
                startup.Owner = this;
                startup.ShowDialog();

                if (startup.DialogResult == true )
                {
                    appdata.mStartUp = true;
                    xmlmth.SerializeToXMLSingle(appdata);
                    
                }
                else
                {
                    // Declining the dialog closes the main window.
                    this.Close(); 
                }
            }
            
            FolderFiles();
        }
        #region Methods

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            // DragMove moves the window while the left button stays down, so a press on any part
            // of the window that does not handle it starts a drag.
            DragMove();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Position and size are rounded to whole pixels before saving, e.g. a Top of 120.6 is
            // stored as 121. A minimized window sits off-screen, so its last normal place is saved.
            Rect rb = WindowState == WindowState.Minimized ? RestoreBounds : new Rect(Left, Top, Width, Height);
            appdata.mTop = Math.Round(rb.Top, 0);
            appdata.mLeft = Math.Round(rb.Left, 0);
            appdata.mHeigth = Math.Round(rb.Height, 0);
            appdata.mWidth = Math.Round(rb.Width, 0);
            xmlmth.SerializeToXMLSingle(appdata);
        }
        /// <summary>
        /// Loads the collections into lstbxCategories, seeding seven defaults when categories.xml
        /// is missing. The add, edit and delete collection handlers call it again after saving, so
        /// it also serves as the reload that restores absolute image paths.
        /// </summary>
        private void FolderFiles()
        {
            // The Data folder must exist before categories.xml can be written there.
            if (!System.IO.Directory.Exists(System.Windows.Forms.Application.StartupPath + "\\Data"))
            {
                System.IO.Directory.CreateDirectory(System.Windows.Forms.Application.StartupPath + "\\Data");
            }
            if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\Data\\categories.xml"))
            {
                // Each default collection gets a folder list holding only "All", which the folder
                // list shows at index 0 as the combined view, and a list of wildcard filters
                // handed to the scanner.
                ArrayList f1 = new ArrayList();
                ArrayList f2 = new ArrayList();
                CategoriesFM cfm = new CategoriesFM();
                cfm.A1DCname = "Movies";
                cfm.A2DCimg = "\\Data\\CatImages\\movies.png";
                f2.Add("All");
                cfm.A3DCFolders = f2;
                f1.Add("*.MPEG");
                f1.Add("*.WMV");
                f1.Add("*.AVI");
                f1.Add("*.mp4");
                f1.Add("*.flv");
                f1.Add("*.mkv");
                cfm.A4DCFilters = f1;
                categories.Add(cfm);

                ArrayList f3 = new ArrayList();
                ArrayList f4 = new ArrayList();
                CategoriesFM cfm2 = new CategoriesFM();
                cfm2.A1DCname = "Series";
                cfm2.A2DCimg = "\\Data\\CatImages\\Movies39.png";
                f4.Add("All");
                cfm2.A3DCFolders = f4;
                f3.Add("*.MPEG");
                f3.Add("*.WMV");
                f3.Add("*.AVI");
                f3.Add("*.mp4");
                f3.Add("*.flv");
                f3.Add("*.mkv");
                cfm2.A4DCFilters = f3;
                categories.Add(cfm2);

                ArrayList f5 = new ArrayList();
                ArrayList f6 = new ArrayList();
                CategoriesFM cfm3 = new CategoriesFM();
                cfm3.A1DCname = "Music";
                cfm3.A2DCimg = "\\Data\\CatImages\\mp3.png";
                f5.Add("All");
                cfm3.A3DCFolders = f5;
                f6.Add("*.mp3");
                f6.Add("*.ogg");
                f6.Add("*.wav");
                f6.Add("*.flv");
                cfm3.A4DCFilters = f6;
                categories.Add(cfm3);

                ArrayList f7 = new ArrayList();
                ArrayList f8 = new ArrayList();
                CategoriesFM cfm4 = new CategoriesFM();
                cfm4.A1DCname = "Pdf";
                cfm4.A2DCimg = "\\Data\\CatImages\\PDF1.png";
                f7.Add("All");
                cfm4.A3DCFolders = f7;
                f8.Add("*.pdf");
                f8.Add("*.chm");
                cfm4.A4DCFilters = f8;
                categories.Add(cfm4);

                ArrayList f9 = new ArrayList();
                ArrayList f10 = new ArrayList();
                CategoriesFM cfm5 = new CategoriesFM();
                cfm5.A1DCname = "Documents";
                cfm5.A2DCimg = "\\Data\\CatImages\\AVX_ICONS DOCS BLACK.png";
                f9.Add("All");
                cfm5.A3DCFolders = f9;
                f10.Add("*.doc");
                f10.Add("*.xls");
                f10.Add("*.txt");
                f10.Add("*.csv");
                cfm5.A4DCFilters = f10;
                categories.Add(cfm5);

                ArrayList f11 = new ArrayList();
                ArrayList f12 = new ArrayList();
                CategoriesFM cfm6 = new CategoriesFM();
                cfm6.A1DCname = "Programs";
                cfm6.A2DCimg = "\\Data\\CatImages\\Program Group.png";
                f11.Add("All");
                cfm6.A3DCFolders = f11;
                f12.Add("*.exe");
                f12.Add("*.jar");
                cfm6.A4DCFilters = f12;
                categories.Add(cfm6);

                // The last default uses "*.*" so its scans take every file.
                ArrayList f13 = new ArrayList();
                ArrayList f14 = new ArrayList();
                CategoriesFM cfm7 = new CategoriesFM();
                cfm7.A1DCname = "All";
                cfm7.A2DCimg = "\\Data\\CatImages\\omega_earth.png";
                f13.Add("All");
                cfm7.A3DCFolders = f13;
                f14.Add("*.*");
                cfm7.A4DCFilters = f14;
                categories.Add(cfm7);

                // The seeded image paths are relative, starting with "\Data\", and are saved that
                // way before the prefix is added below.
                xmlmth.SerializeToXMLCategories(categories);
            }
            else { categories = xmlmth.DeserializeFromXMLCategories(); }

            foreach (CategoriesFM cfm in categories)
            {
                // Turns the relative image path into an absolute one for display, e.g.
                // "\Data\CatImages\mp3.png" becomes startup path + that text. Later saves first
                // strip the prefix with Replace so the XML keeps relative paths.
                cfm.A2DCimg = System.Windows.Forms.Application.StartupPath + cfm.A2DCimg;
                
            }
            this.lstbxCategories.ItemsSource = categories;
            

        }
        /// <summary>
        /// Writes the same defaults that a missing settings file gets, including mStartUp false, so
        /// the StartUp dialog would show again at the next launch.
        /// </summary>
        private void RestoreValues()
        {
            appdata.mTop = 0;
            appdata.mLeft = 0;
            appdata.mHeigth = 578;
            appdata.mWidth = 586;
            appdata.mStartUp = false;
            xmlmth.SerializeToXMLSingle(appdata);
        }
        /// <summary>
        /// Rebinds lstbxFiles to all, viewed or not-viewed records according to the radio buttons
        /// and refreshes the three counters.
        /// </summary>
        private void PrintFiles()
        {
            List<FileFM> tempFiles = new List<FileFM>();
            // Any exception inside is swallowed, leaving the list and counters in whatever state
            // they had reached.
            try
            {
                // Because List<T> gives no change notices, setting ItemsSource to null and back is
                // what makes the ListBox rebuild its rows after the records change.
                lstbxFiles.ItemsSource = null;
                if (rbAll.IsChecked.Value)
                {
                    lstbxFiles.ItemsSource = null;
                    lstbxFiles.ItemsSource = files;


                }
                else if (rbViewed.IsChecked.Value)
                {
                    foreach (FileFM fm in files)
                    {
                        if (fm.A1FILEviewed)
                        {
                            tempFiles.Add(fm);
                        }
                    }
                    lstbxFiles.ItemsSource = null;
                    lstbxFiles.ItemsSource = tempFiles;
                }
                else if (rbNotViewed.IsChecked.Value)
                {
                    foreach (FileFM fm in files)
                    {
                        if(fm.A1FILEviewed==false)
                        {
                            tempFiles.Add(fm);
                        }
                       
                    }
                    lstbxFiles.ItemsSource = null;
                    lstbxFiles.ItemsSource = tempFiles;
                }

                // The counters count the whole files list, not the filtered view: with five
                // records of which two are viewed, the texts read 2, 3 and 5 whichever button is
                // on.
                List<FileFM> tempFiles1 = new List<FileFM>();

                foreach (FileFM fm in files)
                {
                    if (fm.A1FILEviewed)
                    {
                        tempFiles1.Add(fm);
                    }
                }
                txtblViewing.Text = tempFiles1.Count.ToString();

                {
                    List<FileFM> tempFiles2 = new List<FileFM>();

                    foreach (FileFM fm in files)
                    {
                        if (fm.A1FILEviewed == false)
                        {
                            tempFiles2.Add(fm);
                        }
                    }
                    txtblNotViewed.Text = tempFiles2.Count.ToString();

                        txtblFiles.Text = files.Count.ToString();


                }

                
                
             
            }
            catch
            { }
         
        }
        /// <summary>
        /// Scans one folder with the selected collection's filters and replaces files with the
        /// result.
        /// </summary>
        private void GetFiles(string source)
        {
            txtblStatus.Text = "Getting Files";
            // Controls stay disabled during the wait, because DoEvents below lets clicks through
            // and another handler could otherwise start while the scan runs.
            EnableDisableControls(false);
            File_Marker.Classes.BgrndWorkerList bwgrkr = new File_Marker.Classes.BgrndWorkerList();
            bwgrkr.Start(cfmSelected.A4DCFilters, source);

                // Busy-waits for the worker, pumping messages each pass so the window repaints and
                // the count in txtblFiles grows as Filesc fills; the loop ends only once completed
                // turns true.
                do
                { 
                        DoEvents();
                        txtblFiles.Text = bwgrkr.Filesc.Count.ToString();
                }
                while(bwgrkr.completed==false);
            if (bwgrkr.completed)
            {
                // files takes the worker's list reference, so later edits go to that same list.
                files = bwgrkr.Filesc;
                
                txtblFiles.Text = files.Count.ToString();
            }
                
            EnableDisableControls(true);
            txtblStatus.Text = "Completed";
        }
        /// <summary>
        /// Processes pending Windows messages on the UI thread; the three scan methods call it in
        /// their wait loops.
        /// </summary>
        public static void DoEvents()
        {
            System.Windows.Forms.Application.DoEvents();
        }
        /// <summary>
        /// Passing false locks the collection, file and folder groups plus Close and About; the
        /// minimise button is left out, so the window can still be minimised during a scan.
        /// </summary>
        private void EnableDisableControls(bool endi)
        {
            gbCollections.IsEnabled = endi;
            gbFiles.IsEnabled = endi;
            gbFolders.IsEnabled = endi;

            btnClose.IsEnabled = endi;
            btnAbout.IsEnabled = endi;
        }
        /// <summary>
        /// Works like GetFiles but appends the results to files; the scanned list also comes back
        /// through infiles.
        /// </summary>
        private void GetFilesAll(string source,ref List<FileFM>infiles)
        {
            txtblStatus.Text = "Getting Files";
            EnableDisableControls(false);
            File_Marker.Classes.BgrndWorkerList bwgrkr = new File_Marker.Classes.BgrndWorkerList();
            bwgrkr.Start(cfmSelected.A4DCFilters, source);

            // While it runs the counter shows only the current folder's scan; afterwards
            // txtblFiles is set to the merged total.
            do
            {
                DoEvents();
                txtblFiles.Text = bwgrkr.Filesc.Count.ToString();
            }
            while (bwgrkr.completed == false);
            if (bwgrkr.completed)
            {
                
               // Appending rather than replacing lets lstbxFolders_SelectionChanged build the
               // combined "All" list folder by folder.
               files.AddRange(bwgrkr.Filesc);
               
               infiles = bwgrkr.Filesc;
                txtblFiles.Text = files.Count.ToString();
            }

            EnableDisableControls(true);
            txtblStatus.Text = "Completed";
        }
        /// <summary>
        /// Quiet variant for btnUpdateFolders: no status text, no live counter, and files is left
        /// untouched; the scan comes back only through infm.
        /// </summary>
        private void GetFilesUp(string source, ref List<FileFM> infm)
        {
           
            EnableDisableControls(false);
            File_Marker.Classes.BgrndWorkerList bwgrkr = new File_Marker.Classes.BgrndWorkerList();
            bwgrkr.Start(cfmSelected.A4DCFilters, source);

            do
            {
                DoEvents();
            }
            while (bwgrkr.completed == false);
            if (bwgrkr.completed)
            {
                infm = bwgrkr.Filesc;
                
            }

            EnableDisableControls(true);
           
        }
        #endregion

        #region controls
    

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();

        }
        private void btnMinimise_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// Adds a chosen folder to the selected collection, scans it and writes its data file.
        /// </summary>
        private void btnAddFolder_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxCategories.SelectedIndex >= 0)
            {
                PKExplorer explorer = new PKExplorer();
                explorer.Owner = this;
                explorer.ShowDialog();
                if (explorer.DialogResult == true)
                {
                    // temp is the collection's own ArrayList, so the Add also changes cfmSelected
                    // directly.
                    ArrayList temp = cfmSelected.A3DCFolders;
                    // A path already in the collection is not added, scanned or saved again, so
                    // its viewed marks and ratings stay.
                    if (!temp.Contains(explorer.SelectedPath))
                    {
                        temp.Add(explorer.SelectedPath);
                        cfmSelected.A3DCFolders = temp;
                        categories[lstbxCategories.SelectedIndex] = cfmSelected;
                        // Image paths lose the startup-path prefix before saving so categories.xml
                        // keeps relative paths.
                        foreach (CategoriesFM cfm in categories)
                        {
                            cfm.A2DCimg = cfm.A2DCimg.Replace(System.Windows.Forms.Application.StartupPath, "");
                        }
                        xmlmth.SerializeToXMLCategories(categories);

                        // Data file path inside the chosen folder, e.g. "D:\Films" in collection
                        // "Movies" gives "D:\Films\FMMovies.xml"; one folder in two collections
                        // has two data files.
                        string f = explorer.SelectedPath + "\\FM" + cfmSelected.A1DCname + ".xml";
                        // GetFiles replaces files with the new folder's scan, which PrintFiles
                        // shows and the next call saves.
                        GetFiles(explorer.SelectedPath);
                        PrintFiles();

                        xmlmth.SerializeToXMLFILE(files, f);
                        this.lstbxFolders.ItemsSource = null;
                        this.lstbxFolders.ItemsSource = cfmSelected.A3DCFolders;
                        // Selecting the new last entry fires lstbxFolders_SelectionChanged, which
                        // now finds the data file just written and loads it.
                        lstbxFolders.SelectedIndex = lstbxFolders.Items.Count - 1;
                    }

                }
            }
        }
        /// <summary>
        /// Removes the selected folder from the collection after confirmation and tries to remove a
        /// data file.
        /// </summary>
        private void btnDeleteFolder_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxCategories.SelectedIndex >= 0)
            {
                if (lstbxFolders.SelectedIndex >= 0)
                {
                    // The "All" entry is the combined view and cannot be deleted.
                    if (lstbxFolders.SelectedItem.ToString() != "All")
                    {
                        Message mes = new Message();
                        mes.AMessage1Title = "Attention";
                        mes.AMessage3VisibleCancel = Visibility.Visible;
                        mes.Owner = this;
                        mes.AMessage4Message = "You are about to delete a Folder. Folders stats will be romoved(Rating/Viewed etc.). Procceed?";
                        mes.ShowDialog();
                        if (mes.DialogResult == true)
                        {
                            ArrayList temp = cfmSelected.A3DCFolders;
                            // Removal is by list position, which matches the ArrayList because the
                            // list box is bound to it.
                            temp.RemoveAt(lstbxFolders.SelectedIndex);
                            cfmSelected.A3DCFolders = temp;
                            categories[lstbxCategories.SelectedIndex] = cfmSelected;
                            foreach (CategoriesFM cfm in categories)
                            {
                                cfm.A2DCimg = cfm.A2DCimg.Replace(System.Windows.Forms.Application.StartupPath, "");
                            }

                            xmlmth.SerializeToXMLCategories(categories);

                            // A data file that is missing or cannot be deleted is left alone; the
                            // error is swallowed.
                            try
                            {
                                string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                                System.IO.File.Delete(f);
                            }
                            catch
                            {}
                            // Rebinding makes the list box drop the removed entry.
                            this.lstbxFolders.ItemsSource = null;
                            this.lstbxFolders.ItemsSource = cfmSelected.A3DCFolders;
                        }
                    }
                }
            }
        } 
        /// <summary>
        /// Marks every record in files as viewed with a dark green brush and saves the data file.
        /// </summary>
        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // Not offered in the "All" view: there files merges several folders, while the data
            // file path comes from one selected folder.
            if (lstbxFiles.Items.Count >0 && lstbxFolders.SelectedItem.ToString() != "All")
            {
                foreach (FileFM fm in files)
                {
                    fm.A1FILEviewed = true;
                    // The brush is stored as text, the same form the checkbox handlers write.
                    fm.A6Brush = Brushes.DarkGreen.ToString();
                }
                lstbxFiles.ItemsSource = null;
                lstbxFiles.ItemsSource = files;
                string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                xmlmth.SerializeToXMLFILE(files, f);
            }
        }
        /// <summary>
        /// Reverse of btnSelectAll_Click: every record is set to unviewed with a black brush, then
        /// saved.
        /// </summary>
        private void btnDeselectAll_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxFiles.Items.Count > 0 && lstbxFolders.SelectedItem.ToString() != "All")
            {
                foreach (FileFM fm in files)
                {
                    fm.A1FILEviewed = false;
                    fm.A6Brush = Brushes.Black.ToString();
                }
                lstbxFiles.ItemsSource = null;
                lstbxFiles.ItemsSource = files;
                string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                xmlmth.SerializeToXMLFILE(files, f);
            }
        } 
        /// <summary>
        /// Resets every record's rating to zero and saves; the "All" view is excluded for the same
        /// reason as in btnSelectAll_Click.
        /// </summary>
        private void btnRateZeroAll_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxFiles.Items.Count > 0 && lstbxFolders.SelectedItem.ToString() != "All")
            {
                foreach (FileFM fm in files)
                {
                    fm.A4FILErating = 0;
                }
                lstbxFiles.ItemsSource = null;
                lstbxFiles.ItemsSource = files;
                string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                xmlmth.SerializeToXMLFILE(files, f);
            }
        }
        /// <summary>
        /// Orders the selected folder's records by rating, highest first, and saves that order to
        /// the data file.
        /// </summary>
        private void btnSortRating_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxFiles.Items.Count > 0)
            {
                if (lstbxCategories.SelectedIndex >= 0)
                {
                    // Index 0 is "All", so only a single folder qualifies.
                    if (lstbxFolders.SelectedIndex >0)
                    {
                        List<FileFM> tempfms = new List<FileFM>();
                        ArrayList rating = new ArrayList();
                        foreach (FileFM fm in files)
                        {
                            rating.Add(fm.A4FILErating.ToString());
                        }
                        // Bucket pass from 10 down to 0: each round appends the records with that
                        // rating in their current order, so ties keep their order. Example:
                        // ratings 3, 10, 3 give the 10 first, then the first 3, then the second. A
                        // record rated outside 0 to 10 matches no round and is left out of the
                        // result.
                        for (int i = 10; i >= 0 ; i-- )
                        {
                            for (int r=0;r<=rating.Count-1;r++)
                            {
                                int temp = int.Parse(rating[r].ToString());
                                if (temp == i)
                                {
                                    tempfms.Add(files[r]);
                                }
                            }
                        }

                        // The reordered list replaces files and is saved, so the order remains on
                        // the next load.
                        files = tempfms;
                        string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                        xmlmth.SerializeToXMLFILE(files, f);
                        lstbxFiles.ItemsSource = null;
                        lstbxFiles.ItemsSource = files;

                    }
                }
            
                
               

                
            }
        }
        /// <summary>
        /// Brings the data file of every folder in the selected collection in line with what is on
        /// disk.
        /// </summary>
        private void btnUpdateFolders_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxCategories.SelectedIndex >= 0)
            {
                txtblStatus.Text="UpDating Folders";
                lstbxFiles.ItemsSource = null;

                ArrayList folders = cfmSelected.A3DCFolders;
                // files is emptied and the list cleared; nothing is shown again until a folder is
                // chosen.
                files.Clear();
                foreach (string s in folders)
                {
                    if (s != "All")
                    {
                        string f = s + "\\FM" + cfmSelected.A1DCname + ".xml";
                        // A folder without a data file is scanned and gets a fresh one.
                        if (!System.IO.File.Exists(f))
                        {
                            List<FileFM> infiles = new List<FileFM>();
                            GetFilesUp(s, ref infiles);
                            xmlmth.SerializeToXMLFILE(infiles, f);
                        }
                        else
                        {
                            List<FileFM> infiles = new List<FileFM>();
                            GetFilesUp(s, ref infiles);
                            // Otherwise the saved records are merged with a new scan so existing
                            // viewed marks and ratings survive.
                            List<FileFM> memfiles = xmlmth.DeserializeFromXMLFILE(f);
                            //remove deleted
                            ArrayList minmem = new ArrayList();
                            foreach (FileFM fm in memfiles)
                            {
                                minmem.Add(fm.A5FILEfullName);
                            }
                            ArrayList maxmem = new ArrayList();
                            foreach (FileFM fm in infiles)
                            {
                                maxmem.Add(fm.A5FILEfullName);
                            
                            }
                            // h counts removals so far; each RemoveAt shifts later records down
                            // one, so i - h still points at the record for minmem[i]. Example:
                            // saved a, b, c with b and c gone: i = 1 removes at 1 and h becomes 1,
                            // then i = 2 removes at 1 again, leaving a.
                            int h = 0;
                            for (int i = 0; i <= minmem.Count - 1; i++)
                            {
                                    // A5FILEfullName is relative to the folder, so folder + it
                                    // gives the path on disk.
                                    string fullpath = s + minmem[i].ToString();
                                    if (!System.IO.File.Exists(fullpath))
                                    {
                                        memfiles.RemoveAt(i-h);
                                        h++;
                                    }
                            }
                            // add new

                            for (int i = 0; i <= maxmem.Count - 1; i++)
                            {
                                // A scanned record whose relative path was not among the saved
                                // ones is appended as scanned.
                                if (!minmem.Contains(maxmem[i]))
                                {
                                    memfiles.Add(infiles[i]);
                                }
                            }
                            xmlmth.SerializeToXMLFILE(memfiles, f);
                        }

                    }
                }
                txtblStatus.Text = "Completed";
                lstbxFolders.SelectedIndex = -1;
                txtblFiles.Text = "0";
                txtblViewing.Text = "0";
                
            }
        }
        /// <summary>
        /// Renames the clicked row's file on disk and in its record, then saves and redraws.
        /// </summary>
        private void btnRename_Click(object sender, RoutedEventArgs e)
        {
            Button b = sender as Button;
            StackPanel sp = b.Parent as StackPanel;
            // The row's ninth child holds the relative path text; it locates the record in files
            // and, joined to the folder, the file on disk.
            TextBlock txtInvisible= sp.Children[8] as TextBlock;
            string orphysname = lstbxFolders.SelectedItem.ToString() + txtInvisible.Text;
            FileFM fm = new FileFM();
            int pos = -1;
            ArrayList arr = new ArrayList();
            foreach (FileFM fl in files)
            {
                arr.Add(fl.A5FILEfullName);
            }
            // When several records share the relative path, the last one wins.
            for (int i = 0; i <= arr.Count - 1; i++)
            {
                if (txtInvisible.Text == arr[i].ToString())
                {
                    fm = files[i];
                    pos = i;
                }
            }
            // In the combined "All" view no single file is renamed.
            if (lstbxFolders.SelectedItem.ToString() != "All")
            {
                    RenameFile rename = new RenameFile();
                    rename.AMessage1Title = "File Rename";
                    rename.AMessage4Message = fm.A2FILEname;
                  
                    rename.Owner = this;
                    rename.ShowDialog();
                    if (rename.DialogResult == true)
                    {
              
                        // Keeps the extension, including the dot, and adds it to the new base
                        // name. Example: "clip.avi" keeps ".avi", so the input "new" becomes
                        // "new.avi"; a name without a dot has no extension to keep.
                        int filenameLength = fm.A2FILEname.LastIndexOf('.');
                        filenameLength++;
                        string checkname = fm.A2FILEname;
                        int length = checkname.Length - filenameLength;
                        checkname = filenameLength == 0 ? "" : checkname.Remove(0, checkname.Length - length - 1);


                    // Example: renaming "clip.avi" with relative path "\sub\clip.avi" to "new"
                    // gives re "new.avi", and the relative path becomes "\sub\new.avi".
                    string re = rename.renamed + checkname;
                    // Only the trailing file name is cut from the relative path, so its folder
                    // part stays as it is.
                    string newfullname = fm.A5FILEfullName.Remove(fm.A5FILEfullName.Length - fm.A2FILEname.Length) + re;
                    try
                    {
                        // The new name is kept and saved only once the file is moved on disk.
                        System.IO.File.Move(orphysname, lstbxFolders.SelectedItem.ToString() + newfullname);
                    }
                    catch (Exception ex)
                    {
                        Message.Attention(this, ex.Message);
                        return;
                    }
                        fm.A2FILEname = re;
                        fm.A5FILEfullName = newfullname;
                    }
         
                // If the dialog is cancelled fm is unchanged, yet the list is still rebuilt and
                // the data file rewritten.
                lstbxFiles.ItemsSource = null;
                
                    // fm is the object already held in files, so this store keeps the same record
                    // in place.
                    files[pos] = fm;
                    string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                    xmlmth.SerializeToXMLFILE(files, f);
                    PrintFiles();
            }
        }
        /// <summary>
        /// Adds the collection built by the AddCollection dialog and reloads everything.
        /// </summary>
        private void btnAddCollection_Click(object sender, RoutedEventArgs e)
        {
            AddCollection add = new AddCollection();
            add.Owner = this;
            add.ShowDialog();
            if (add.DialogResult == true)
            {
                categories.Add(add.cfm);
                foreach (CategoriesFM cfm in categories)
                {
                    cfm.A2DCimg = cfm.A2DCimg.Replace(System.Windows.Forms.Application.StartupPath, "");
                }
                xmlmth.SerializeToXMLCategories(categories);
                lstbxCategories.ItemsSource = null;
                lstbxFiles.ItemsSource = null;
                lstbxFolders.ItemsSource = null;
                // FolderFiles reloads categories.xml, which also puts the startup-path prefix back
                // on every image path.
                FolderFiles();
            }
        }
        /// <summary>
        /// Edits the selected collection through the EditCollection dialog and reloads everything.
        /// </summary>
        private void btnEditCollection_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxCategories.SelectedIndex >= 0)
            {
                CategoriesFM selectedcf = lstbxCategories.SelectedItem as CategoriesFM;
                int pos = lstbxCategories.SelectedIndex;
                EditCollection edit = new EditCollection();
                // The dialog receives the bound object itself; whatever it returns in cfm replaces
                // the entry at the same position.
                edit.cfm = selectedcf;
                edit.Owner = this;
                edit.ShowDialog();
                if (edit.DialogResult == true)
                {
                    // Because data file names include the collection name, a renamed collection
                    // looks for FM plus its new name in its folders.
                    categories[pos] = edit.cfm;
                    foreach (CategoriesFM cfm in categories)
                    {
                        cfm.A2DCimg = cfm.A2DCimg.Replace(System.Windows.Forms.Application.StartupPath, "");
                    }
                    xmlmth.SerializeToXMLCategories(categories);
                    lstbxCategories.ItemsSource = null;
                    lstbxFiles.ItemsSource = null;
                    lstbxFolders.ItemsSource = null;
                    FolderFiles();
                }
            }
        }
        /// <summary>
        /// Deletes the selected collection after confirmation, along with the data files of its
        /// folders.
        /// </summary>
        private void btnDeleteCollection_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxCategories.SelectedIndex >= 0)
            {
                Message mes = new Message();
                mes.AMessage1Title = "Attention";
               
                mes.AMessage3VisibleCancel = Visibility.Visible;
                mes.Owner = this;
                mes.AMessage4Message = "You are about to delete a Collection. All Collections folders will be romoved along with all their stats(Rating/Viewed etc.). Procceed?";
                mes.ShowDialog();
                if (mes.DialogResult == true)
                {
                    int pos = lstbxCategories.SelectedIndex;
                    CategoriesFM cfminternal = categories[pos];
           
                    ArrayList temp = cfminternal.A3DCFolders;
                    // Each entry, "All" included, gets a delete attempt; errors such as a missing
                    // file are swallowed.
                    for ( int i=0;i<=temp.Count-1;i++)
                    {
                        string  folder = temp[i].ToString();
                        try
                        {
                            string exp = folder + "\\FM" + cfminternal.A1DCname + ".xml";
                            System.IO.File.Delete(exp);
                        }
                        catch { }
                    }
                    categories.RemoveAt(pos);
                    foreach (CategoriesFM cfm in categories)
                    {
                        cfm.A2DCimg = cfm.A2DCimg.Replace(System.Windows.Forms.Application.StartupPath, "");
                    }
                    xmlmth.SerializeToXMLCategories(categories);
                    lstbxCategories.ItemsSource = null;
                    lstbxFiles.ItemsSource = null;
                    lstbxFolders.ItemsSource = null;
                    FolderFiles();
                }
            }
            
        }
        /// <summary>
        /// Sorts the selected folder's records by file name and saves the order.
        /// </summary>
        private void btnSortName_Click(object sender, RoutedEventArgs e)
        {
            if (lstbxFiles.Items.Count > 0)
            {
                if (lstbxCategories.SelectedIndex >= 0)
                {
                    if (lstbxFolders.SelectedIndex>0)
                    {
                        List<FileFM> tempfms = new List<FileFM>();
                        ArrayList fpos = new ArrayList();
                        for (int i = 0; i <= files.Count - 1; i++)
                        {
                            FileFM fm = files[i];
                            // Each key is name + "/" + position; since Windows file names cannot
                            // contain "/", the text after the slash is the original index.
                            fpos.Add(fm.A2FILEname + "/" + i.ToString());
                        }

                        // ArrayList.Sort compares the keys as strings, so equal names are ordered
                        // by the index text, e.g. "x/10" before "x/2".
                        fpos.Sort();

                        // Example: keys "b.avi/0" and "a.avi/1" sort to "a.avi/1", "b.avi/0",
                        // giving files[1] then files[0].
                        for (int i = 0; i <= fpos.Count - 1; i++)
                        {
                            string[] u = fpos[i].ToString().Split('/');
                            int temp = int.Parse(u[1]);
                            tempfms.Add(files[temp]);
                        }
                        files = tempfms;
                        string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                        xmlmth.SerializeToXMLFILE(files, f);
                        lstbxFiles.ItemsSource = null;
                        lstbxFiles.ItemsSource = files;
                        
                    }
                    
                }
            }
        } 
        /// <summary>
        /// Shows the About dialog with the product version of the running application.
        /// </summary>
        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            About about = new About();
            about.AppVersion = System.Windows.Forms.Application.ProductVersion;
            about.Owner = this;
            about.ShowDialog();
        }
        /// <summary>
        /// Hands the clicked row's full file path to the Copier dialog; not offered in the "All"
        /// view.
        /// </summary>
        private void btnCopy_Click(object sender, RoutedEventArgs e)
        { 
            if (lstbxFolders.SelectedItem.ToString() != "All")
            {
                Button b = sender as Button;
                StackPanel sp = b.Parent as StackPanel;
                TextBlock txtInvisible = sp.Children[8] as TextBlock; 
                string orphysname = lstbxFolders.SelectedItem.ToString() + txtInvisible.Text;
                Copier copier = new Copier();
                copier.inFile = orphysname;
                copier.Owner = this;
                copier.ShowDialog();
            }
 
        }
        /// <summary>
        /// Each radio button re-runs PrintFiles to switch the filter.
        /// </summary>
        private void rbViewed_Checked(object sender, RoutedEventArgs e)
        {
            PrintFiles();
        }
        private void rbNotViewed_Checked(object sender, RoutedEventArgs e)
        {
            PrintFiles();
        }
        private void rbAll_Checked(object sender, RoutedEventArgs e)
        {
            PrintFiles();
        }
        /// <summary>
        /// Colours the row's name text green at once and saves a dark green brush on its record.
        /// </summary>
        private void chkbx_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox c = sender as CheckBox;
            StackPanel sp = c.Parent as StackPanel;
            // Child 3 of the row is the name text; child 8 holds the relative path used to find
            // the record.
            TextBlock txtInvisible = sp.Children[3] as TextBlock;
            txtInvisible.Foreground = new SolidColorBrush(Colors.DarkGreen);
            TextBlock txtInvisible2 = sp.Children[8] as TextBlock; 
            if( lstbxFolders.SelectedItem.ToString()!="All")
            {
                ArrayList arr = new ArrayList();
                foreach (FileFM fm in files)
                {
                    arr.Add(fm.A5FILEfullName);
                }
                int pos = -1;
                // The last record with a matching relative path wins.
                for (int i = 0; i <= arr.Count - 1; i++)
                {
                    if (txtInvisible2.Text == arr[i].ToString())
                    {
                        pos = i;
                    }

                }
                // Only the brush text is changed on the record here, and the whole list is then
                // written to the folder's data file.
                files[pos].A6Brush = Brushes.DarkGreen.ToString();
                string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                xmlmth.SerializeToXMLFILE(files, f);
            }
           
          
        }
        /// <summary>
        /// Turns the row's name text black.
        /// </summary>
        private void chkbx_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox c = sender as CheckBox;
            StackPanel sp = c.Parent as StackPanel;
            TextBlock txtInvisible = sp.Children[3] as TextBlock;
            txtInvisible.Foreground = new SolidColorBrush(Colors.Black);


         // The row's record gets Black back, so the saved colour persists after a reload.
         if (lstbxFolders.SelectedItem.ToString() != "All")
         {
             (c.DataContext as FileFM).A6Brush = Brushes.Black.ToString();
             string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
             xmlmth.SerializeToXMLFILE(files, f);
         }   
           
           

        }
        /// <summary>
        /// Every text change in a row rewrites the whole data file of the selected folder, so each
        /// keystroke triggers a save.
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (lstbxFolders.SelectedItem.ToString() != "All")
            {
                string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                xmlmth.SerializeToXMLFILE(files, f);
            }
        }
        /// <summary>
        /// Likewise every slider step rewrites the data file, so ratings are saved as they move.
        /// </summary>
        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lstbxFolders.SelectedItem.ToString() != "All")
            {
                string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                xmlmth.SerializeToXMLFILE(files, f);
            }
        }
        /// <summary>
        /// Deletes the clicked row's file permanently after confirmation and drops its record.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            // In the combined "All" view no single file is acted on.
            if (lstbxFolders.SelectedItem.ToString() != "All")
            {
                Button b = sender as Button;
                StackPanel sp = b.Parent as StackPanel;
                TextBlock txtInvisible = sp.Children[8] as TextBlock;
                string orphysname = lstbxFolders.SelectedItem.ToString() + txtInvisible.Text;
                Message mes = new Message();
                mes.AMessage1Title = "Attention";
                mes.AMessage3VisibleCancel = Visibility.Visible;
                mes.Owner = this;
                mes.AMessage4Message = "You are about to delete a File. File WILL NOT be moved to the recycle bin. Procceed?";
                mes.ShowDialog();
                if (mes.DialogResult == true)
                {
                    // A file that cannot be deleted stays in the list and in the data file.
                    try
                    {
                        System.IO.File.Delete(orphysname);
                    }
                    catch (Exception ex)
                    {
                        Message.Attention(this, ex.Message);
                        return;
                    }

                    // Records are matched by relative path against the row's hidden text.
                    ArrayList arr = new ArrayList();
                    foreach (FileFM fl in files)
                    {
                        arr.Add(fl.A5FILEfullName);
                    }
                    for (int i = 0; i <= arr.Count - 1; i++)
                    {
                        if (txtInvisible.Text == arr[i].ToString())
                        {
                            files.RemoveAt(i);
                        }
                    }
                    // After saving, files is reloaded from the data file so the list shown matches
                    // what was written.
                    string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                    xmlmth.SerializeToXMLFILE(files, f);
                    files = xmlmth.DeserializeFromXMLFILE(f);
                    PrintFiles();


                }
            }
        }
        /// <summary>
        /// Left-clicking a name opens the file with its associated program; right-clicking opens
        /// its folder.
        /// </summary>
        private void TextBlock_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if ( e.ChangedButton == MouseButton.Left)
            {
                // Uses the list's selected record, not the row under the mouse.
                FileFM fm = lstbxFiles.SelectedItem as FileFM;
                if (lstbxFolders.SelectedItem.ToString() != "All")
                {
                    try
                    {
                        string f = lstbxFolders.SelectedItem.ToString() + fm.A5FILEfullName;
                        // Any launch error is swallowed.
                        System.Diagnostics.Process.Start(f);
                    }
                    catch { }

                }
            }
            else if (e.ChangedButton == MouseButton.Right)
            {
                FileFM fm = lstbxFiles.SelectedItem as FileFM;
                if (lstbxFolders.SelectedItem.ToString() != "All")
                {
                    try
                    {
                        string f = lstbxFolders.SelectedItem.ToString() + fm.A5FILEfullName;
                        // Removing the file name from the full path leaves the folder path, which
                        // the shell opens.
                        f = f.Replace(fm.A2FILEname, "");
                        System.Diagnostics.Process.Start(f);
                    }
                    catch { }

                }
            }
        }
        /// <summary>
        /// Shows the chosen collection's folders and clears the file list and counters.
        /// </summary>
        private void lstbxCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                txtblViewing.Text = "0";
                txtblNotViewed.Text = "0";
                txtblFiles.Text = "0";
                lstbxFiles.ItemsSource = null;
                lstbxFolders.ItemsSource = null;
                // When the list is rebound and the selection clears, SelectedItem is null, the
                // next line throws and the catch absorbs it.
                cfmSelected = lstbxCategories.SelectedItem as CategoriesFM;
                lstbxFolders.ItemsSource = cfmSelected.A3DCFolders;
                // No folder is selected afterwards, so no files show until one is picked.
                lstbxFolders.SelectedIndex = -1;
            }
            catch { }
        }
        /// <summary>
        /// Loads the file records of the chosen folder, or merges all folders when "All" is chosen.
        /// </summary>
        private void lstbxFolders_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                txtblViewing.Text = "0";
                txtblNotViewed.Text = "0";
                txtblFiles.Text = "0";
                lstbxFiles.ItemsSource = null;

                // A selection reset to -1 shows nothing; "All" at index 0 is the combined view.
                if (lstbxFolders.SelectedIndex != -1)
               {
                    // Index 0 merges all folders: saved data files are added to files; folders
                    // without one are scanned and their data file written.
                    if (lstbxFolders.SelectedIndex == 0)
                   {
                        ArrayList folders = cfmSelected.A3DCFolders;
                        // Cleared first because GetFilesAll and AddRange append to it.
                        files.Clear();
                        foreach (string s in folders)
                        {
                            if (s != "All")
                            {
                                string f = s + "\\FM" + cfmSelected.A1DCname + ".xml";
                                if (!System.IO.File.Exists(f))
                                {
                                    List<FileFM> infiles = new List<FileFM>();
                                    GetFilesAll(s, ref infiles);
                                    // PrintFiles runs after each folder so the list grows during
                                    // the merge.
                                    PrintFiles();
                                    xmlmth.SerializeToXMLFILE(infiles, f);
                                }
                                else
                                {
                                    List<FileFM> memfiles = xmlmth.DeserializeFromXMLFILE(f);
                                    files.AddRange(memfiles);
                                   PrintFiles();
                                }
                            }
                        }
                   }
                    // Any single folder: its data file is loaded, or the folder is scanned and a
                    // new data file written from the scan.
                    if ( lstbxFolders.SelectedIndex!=0)
                    {
                        string f = lstbxFolders.SelectedItem.ToString() + "\\FM" + cfmSelected.A1DCname + ".xml";
                        if (!System.IO.File.Exists(f))
                        {
                          
                            // GetFiles replaces files, unlike the append used for "All".
                            GetFiles(lstbxFolders.SelectedItem.ToString());
                            PrintFiles();
                            xmlmth.SerializeToXMLFILE(files, f);
                        }
                        else
                        {
                           
                            files = xmlmth.DeserializeFromXMLFILE(f);
                            PrintFiles();
                        }
                    }
                    
               }
            }
            catch { }
        }
        #endregion
}
}
