using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace File_Marker.Classes
{
    /// <summary>
    /// Copies one file on a BackgroundWorker in chunks sized so the copy takes about divider steps,
    /// exposing byte counts for a screen to poll.
    /// </summary>
    class BgwrndCopy
    {
        public BackgroundWorker bw;
        public string SourceFile = "";
        public string TargetFile = "";
        public string reportersrt = "";
        public bool completed;
        public bool failed;
        public long divider;
        public int reporter;
        public long pbMaximum;

        public void Start(string source, string target, long div)
        {
            SourceFile = source;
            TargetFile = target;
            divider = div;
            completed = false;
            failed = false;
            // create a new instance of the background worker
            bw = new BackgroundWorker();

            // tell the background worker we want it to support cancellation and progress
            // reporting

            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;

            // attach the events that will be used to do the work, and that are called show progress changed
            // and when the work is completed

            bw.DoWork += new DoWorkEventHandler(bw_DoWork);
            bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
            bw.RunWorkerCompleted +=new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);
            // start the work
                        
            bw.RunWorkerAsync();
        }

        private void CopyByte(long div)
        {
            FileStream fsSource;
            FileStream fsTarget;
            BinaryWriter bwbinwriter;
            BinaryReader brbinreader;
            byte[] inbuffer;

            int bufferlenght;
            long curpos;
            int intreader;
            fsSource = new FileStream(SourceFile, FileMode.Open);

            long filesize = fsSource.Length;
            pbMaximum = filesize;
              
            // Chunk size is file length divided by div, e.g. 1,000,000 bytes with div 100 gives
            // 10,000-byte chunks; a file shorter than div gives 0, raised to 1.
            bufferlenght = checked((int)(filesize / div));
            if (bufferlenght < 1)
            {
                bufferlenght = 1;
            }

               
            try
            {

                //delete the target incase it already exists
                File.Delete(TargetFile);
                   
            }
            catch
            {
            }
            // CreateNew throws if the target still exists after the delete attempt; the streams
            // opened so far are closed and DoWork marks the copy failed.
            fsTarget = null;
            try
            {
                fsTarget = new FileStream(TargetFile, FileMode.CreateNew);

                bwbinwriter = new BinaryWriter(fsTarget);

                brbinreader = new BinaryReader(fsSource);

                inbuffer = new byte[bufferlenght];


            
                curpos = 0;
            
                while (curpos < filesize)
                    {
                        // On cancel the streams are closed and the partial target file is left in
                        // place.
                        if (bw.CancellationPending)
                        {
                            bwbinwriter.Close();
                            fsTarget.Close();
                            fsSource.Close();
                            return;
                       
                        }
                        
                        Application.DoEvents();
                        // Full chunks are copied while one more still fits before the end; the last
                        // pass copies only the remaining bytes, e.g. 3,500 bytes with 1,000-byte
                        // chunks ends with a 500-byte read.
                        if (curpos + bufferlenght < filesize)
                        {
                            Application.DoEvents();
                            inbuffer = brbinreader.ReadBytes(bufferlenght);
                            bwbinwriter.Write(inbuffer, 0, bufferlenght);
                            // reporter is never reset here, so a second Start on the same instance
                            // keeps adding to the previous total.
                            reporter += bufferlenght;
                            reportersrt = curpos.ToString();
                        }
                        else
                        {
                            intreader = (int)(filesize - curpos);
                            reporter += intreader;
                            inbuffer = brbinreader.ReadBytes(intreader);
                            bwbinwriter.Write(inbuffer, 0, intreader);
                            reportersrt = (curpos + intreader).ToString();
                        }
                    
                        // Advancing by a whole chunk even after the short final read still ends the
                        // loop, since curpos then reaches or passes filesize.
                        curpos = curpos + bufferlenght;
                    }
                    bwbinwriter.Close();
                    fsTarget.Close();
                    fsSource.Close();       
            }
            catch
            {
                if (fsTarget != null) fsTarget.Close();
                fsSource.Close();
                throw;
            }
        }
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {

          
            try
            {
                completed = false;
                CopyByte(divider);
               
            }
            catch
            {
                failed = true;
            }
        }

        public void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Set on any finish, including cancel or an exception, so completed alone does not
            // mean the copy succeeded; failed tells a copy that stopped on an error.
            completed = true;
        }

        public void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        { 
        }
    }
}
