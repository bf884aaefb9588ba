/*
 * Scans a folder tree on a BackgroundWorker thread and collects a Data.FileFM record for each file
 * that matches one of the given search patterns. Start stores the patterns and the root folder,
 * wires the worker's events and launches bw_DoWork. bw_DoWork clears Filesc and calls GetFolders
 * recursively from the root. Filesc and the ffiles counter are filled on the worker thread, and
 * callers poll completed, which bw_RunWorkerCompleted sets once the scan ends.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using File_Marker.Classes;

namespace File_Marker.Classes
{
    class BgrndWorkerList
    {
        /// <summary>
        /// Start sets this to false and bw_RunWorkerCompleted sets it to true, so it shows when
        /// Filesc is finished.
        /// </summary>
        public bool completed;
        public ArrayList fltr = new ArrayList();
        public string src = "";
        string sourcereplace = "";

        /// <summary>
        /// filter holds patterns such as "*.txt" for GetFiles, and each call creates a new worker.
        /// </summary>
        public void Start(ArrayList filter, string source)
        {
            fltr = filter;
            src = source;

            sourcereplace = source;
            completed = false;

            bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            bw.RunWorkerAsync();
        }
        public List<Data.FileFM> Filesc = new List<Data.FileFM>();
        FileInfo[] rgFiles;
        DirectoryInfo[] rgfolders;
        public BackgroundWorker bw;
        public void GetFolders(string src)
        {
            try
            {

                // Checked once per folder, so a cancel takes effect before the next directory is
                // listed.
                if (bw.CancellationPending) { return; }

                DirectoryInfo dir = new DirectoryInfo(src);

                Data.FileFM fle;

                // A file matching two patterns is added once for each match.
                foreach (string sSearchPattern in fltr)
                {
                    rgFiles = dir.GetFiles(sSearchPattern);//files

                    foreach (FileInfo fi in rgFiles)
                    {
                        ffiles++;
                        fle = new Data.FileFM();
                        fle.A1FILEviewed = false;
                        fle.A2FILEname = fi.Name;
                        fle.A3FILEnotes = "";
                        fle.A4FILErating = 0;
                        // Stored relative to the root: with source C:\Docs, the file
                        // C:\Docs\a\b.txt becomes \a\b.txt.
                        fle.A5FILEfullName = fi.FullName.Replace(sourcereplace, "");
                        fle.A6Brush = System.Windows.Media.Brushes.Black.ToString();

                        Filesc.Add(fle);
                    }
                }

                rgfolders = dir.GetDirectories("*");


                foreach (DirectoryInfo di in rgfolders)
                {
                    // Depth-first recursion; an exception inside a subfolder is swallowed in that
                    // call, so the parent goes on with its remaining subfolders.
                    GetFolders(di.FullName);
                }

            }

            catch { }
        }

      
          public int ffiles;
      
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                Filesc.Clear();

               
                    completed = false;

                    // A missing root leaves Filesc empty, and the worker still completes.
                    if (Directory.Exists(src))
                    {


                        ffiles = 0;
                        if (bw.CancellationPending) { return; }
                            GetFolders(src);
                                                                    
                    }
            }
            catch { }
        } //bw.DowWork
        public void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            completed = true;
        }
        public void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
    }
}
