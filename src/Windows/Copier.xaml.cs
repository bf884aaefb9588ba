/*
 * Copies one file into a chosen folder in blocks and shows progress, elapsed time and speed.
 * Window_Loaded sets the sliders, and their handlers write the four block sizes that btnCopy_Click
 * chooses from by file length. btnCopy_Click starts a background copy through BgwrndCopy, then
 * polls it on the UI thread with DoEvents until it completes or StopCopy is set. A separate timer
 * thread updates the clock and speed through LabelChange; it reads ssizebytes and writes extime,
 * which btnCopy_Click uses for the final speed.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.Security.Cryptography;
using File_Marker.Data;
using System.Threading;

namespace File_Marker.Windows
{
    public partial class Copier : Window
    {
        /// <summary>
        /// Source path; it must be set before the window loads, because Window_Loaded builds a
        /// FileInfo from it.
        /// </summary>
        public string inFile = "";
        string outFile = "";
        Thread timer;
        Classes.BgwrndCopy bwcopy = new Classes.BgwrndCopy();
        /// <summary>
        /// Bytes copied so far, as text; the copy loop writes it and the timer thread reads it to
        /// compute speed.
        /// </summary>
        string ssizebytes = "";
        /// <summary>
        /// Elapsed whole seconds used to divide for the final speed; it starts at 1, so a copy that
        /// ends within the first second divides by one, not zero.
        /// </summary>
        int extime = 1;
        /// <summary>
        /// Set by the Stop button; the copy loop then cancels the copy and deletes the target, and
        /// the timer thread returns.
        /// </summary>
        bool StopCopy = false;
        public Copier()
        {
            InitializeComponent();

            Classes.Methods method = new Classes.Methods();
            BitmapImage img = method.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\img.png");
            this.border1.Background = new ImageBrush(img);

            BitmapImage lvimg = method.GetImage(System.Windows.Forms.Application.StartupPath + "\\Data\\Images\\lvimg.png");
            this.textBox1.Background = new ImageBrush(lvimg);
            this.textBox2.Background = new ImageBrush(lvimg);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            FileInfo fi = new FileInfo(inFile);
            string ssize = "";
            SSize(fi.Length, ref ssize);
            this.txtblSize.Text = ssize;
            this.textBox1.Text = inFile;
            // Setting the sliders fires their ValueChanged handlers, which fill the text blocks
            // that btnCopy_Click later parses as block sizes.
            this.sliderHuge.Value = 500;
            this.sliderLarge.Value = 250;
            this.sliderMedium.Value = 50;
            this.sliderSmall.Value = 10;
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            inFile = this.textBox1.Text;
            outFile = this.textBox2.Text;

            if(outFile == "")
            {
                Message.Attention(this, "Please select target");
                return;
            }

            if (File.Exists(inFile))
            {
                this.txtblStatus.Text = "0";
                this.txtblSizePerSec.Text = "0";
                this.txtbltimer.Text = "00:00:00.000";
                extime = 1;
                StopCopy = false;
                btnStopCopy.IsEnabled = true;

                this.btnTarget.IsEnabled = false;
                this.btnCopy.IsEnabled = false;
                this.btnClose.IsEnabled = false;

                // The clock runs on its own thread because the polling loop below keeps the UI
                // thread busy.
                timer = new Thread(TimeElapsed);
                timer.Name = "Timer";
                timer.Start();

                long blok = Int64.Parse(txtblSmall.Text);

                // The thresholds are 50, 250 and 800 MiB (52428800 = 50 × 1048576), so a 100 MiB
                // file uses the medium slider. A length exactly on a threshold matches no branch
                // and keeps the small block set above.
                FileInfo fi1 = new FileInfo(inFile);
                if (fi1.Length < 52428800)
                {
                    blok = Int64.Parse(txtblSmall.Text);
                }
                else
                if (fi1.Length > 52428800 && fi1.Length < 262144000)
                {
                    blok = Int64.Parse(txtblMedium.Text);
                }
                else
                if (fi1.Length > 262144000 && fi1.Length < 838860800)
                {
                    blok = Int64.Parse(txtblLarge.Text);
                }
                else
                if (fi1.Length > 838860800)
                {
                    blok = Int64.Parse(txtblHuge.Text);
                }

                pb.Maximum = fi1.Length;
                string psize = "";
                SSize(fi1.Length, ref psize);
                this.txtblSize.Text = psize;
                bwcopy = new Classes.BgwrndCopy();
                bwcopy.Start(inFile, outFile, blok);
                ssizebytes = "";
                // Polls the background copy on the UI thread; DoEvents lets the window process the
                // Stop click and the queued timer updates between polls.
                while (true)
                {
                    pb.Value = bwcopy.reporter;
                    try
                    {
                        // reportersrt is parsed as a byte count; if it is not a number yet, the
                        // status text keeps its last value.
                        long copied = Int64.Parse(bwcopy.reportersrt);
                        string ssize = "";
                        SSize(copied, ref ssize);
                        this.txtblStatus.Text = ssize;
                    }
                    catch { }
                    ssizebytes = bwcopy.reportersrt;

                    if (StopCopy)
                    {
                         // Waits for the worker to report completion before it deletes the partial
                         // target, and ignores a failed delete. The timer thread is not aborted on
                         // this path; it returns by itself once it sees StopCopy.
                         bwcopy.bw.CancelAsync();
                        while (bwcopy.completed == false)
                        {
                            System.Windows.Forms.Application.DoEvents();
                        }
                        if (bwcopy.completed)
                        {
                            try
                            {
                                File.Delete(outFile);
                            }
                            catch
                            {
                            }
                        }
                        return;
                    }

                    System.Windows.Forms.Application.DoEvents();
                    if (bwcopy.completed)
                        break;
                }
                // On success the bar and ssizebytes are set to the full size, so the final speed
                // uses the total bytes rather than the last polled value.
                if(bwcopy.completed && !bwcopy.failed)
                {
                    pb.Value = bwcopy.pbMaximum;
                    try
                    {
                        string ssize = "";
                        SSize(bwcopy.pbMaximum, ref ssize);
                        this.txtblStatus.Text = ssize;
                    }
                    catch { }
                    ssizebytes = bwcopy.pbMaximum.ToString();
                }

                this.btnTarget.IsEnabled = true;
                this.btnClose.IsEnabled = true;
                btnStopCopy.IsEnabled = false;
                this.btnCopy.IsEnabled = true;
                // Ends the clock thread so its loop stops updating the time and speed.
                timer.Abort();
                if (bwcopy.failed)
                {
                    Message.Attention(this, "The copy failed");
                    return;
                }
                // Example: 104857600 bytes with extime 4 gives 26214400 bytes per second, shown as
                // 25 MB.
                long speed = Int64.Parse(ssizebytes) / extime;

                string ssize1 = "";
                SSize(speed, ref ssize1);
                this.txtblSizePerSec.Text = ssize1;
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnTarget_Click(object sender, RoutedEventArgs e)
        {
            TargetSelect();
        }

        /// <summary>
        /// Only sets the flag and restores the buttons; the copy loop in btnCopy_Click cancels and
        /// cleans up on its next pass.
        /// </summary>
        private void btnStopCopy_Click(object sender, RoutedEventArgs e)
        {
            btnStopCopy.IsEnabled = false;
            btnCopy.IsEnabled = true;
            btnTarget.IsEnabled = true;
            btnClose.IsEnabled = true;
            StopCopy = true;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnMinimise_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Builds the target as the picked folder plus the source file name, so C:\Out with
        /// C:\a\b.iso gives C:\Out\b.iso. It returns false on cancel or when the source text is not
        /// a valid path, and then the target stays unchanged.
        /// </summary>
        private bool TargetSelect()
        {
            bool result = false;
            PKExplorer dlg = new PKExplorer();
            dlg.Owner=this;
            dlg.ShowDialog();
            if (dlg.DialogResult == true)
            {
                string seldir = dlg.SelectedPath;
                try
                {
                    FileInfo fi = new FileInfo(this.textBox1.Text);
                    this.textBox2.Text = seldir + "\\" + fi.Name;
                    result = true;
                }
                catch
                {
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Formats a byte count in the largest unit it reaches by dividing by 1024, 1048576 or
        /// 1073741824: 1572864 gives 1.5 MB and 1024 gives 1 KB. Zero or negative counts give 0
        /// Bytes.
        /// </summary>
        public void SSize(long tmpsize, ref string filesize)
        {
            try
            {
                long s = tmpsize;
                if (s >= 1073741824)
                {
                    decimal size = decimal.Divide(s, 1073741824);
                    filesize = String.Format("{0:##.##} GB", size);
                }
                else
                if (s >= 1048576)
                {
                    decimal size = decimal.Divide(s, 1048576);
                    filesize = String.Format("{0:##.##} MB", size);
                }
                else
                if (s >= 1024)
                {
                    decimal size = decimal.Divide(s, 1024);
                    filesize = String.Format("{0:##.##} KB", size);
                }
                else if (s > 0 & s < 1024)
                {
                    decimal size = s;
                    filesize = String.Format("{0:##.##} Bytes", size);
                }
                else
                {
                    filesize = "0 Bytes";
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs on the timer thread until StopCopy is set or the thread is aborted, because IsAlive
        /// checked on its own thread stays true. Every 100 ms it shows the elapsed time, with hours
        /// taken from TotalHours so they can pass 24, and the current speed.
        /// </summary>
        private void TimeElapsed()
        {
            if (StopCopy == true) return;
            DateTime oldnow = DateTime.Now;
            while (timer.IsAlive == true)
            {
                DateTime newnow = DateTime.Now;
                TimeSpan tm = newnow - oldnow;
                string txt = String.Format("{0:00}:{1:00}:{2:00}.{3:000}",
                        (int)tm.TotalHours, tm.Minutes, tm.Seconds, tm.Milliseconds);

                LabelChange(this.txtbltimer, txt);

                try
                {
                    // tm.Milliseconds / 1000 is integer division and adds nothing, so s counts
                    // whole seconds. During the first second s is 0, so the division throws and is
                    // caught, as is parsing an empty ssizebytes; extime then keeps its previous
                    // value.
                    int s = tm.Hours * (60 * 60) + tm.Minutes * 60 + tm.Seconds + tm.Milliseconds / 1000;
                    long speed = Int64.Parse(ssizebytes) / s;
                    string ssize = "";
                    SSize(speed, ref ssize);

                    LabelChange(this.txtblSizePerSec, ssize);
                    // Stored so the final speed in btnCopy_Click uses the last nonzero second
                    // count.
                    extime = s;
                }
                catch
                {
                }

                System.Threading.Thread.Sleep(100);
                if (StopCopy == true) return;
            }
        }

        /// <summary>
        /// Queues the text change on the control's dispatcher without waiting, because the timer
        /// thread cannot set UI properties directly.
        /// </summary>
        private void LabelChange(TextBlock lbl, string txt)
        {
            lbl.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                new System.Action(() => { lbl.Text = txt; }));
        }
        /// <summary>
        /// Mirrors the slider into its text block, which btnCopy_Click parses as the block size for
        /// files under 50 MiB.
        /// </summary>
        private void sliderSmall_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.txtblSmall.Text = sliderSmall.Value.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Block size for files between 50 and 250 MiB.
        /// </summary>
        private void sliderMedium_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.txtblMedium.Text = sliderMedium.Value.ToString();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Block size for files between 250 and 800 MiB.
        /// </summary>
        private void sliderLarge_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.txtblLarge.Text = sliderLarge.Value.ToString();
            }
            catch
            {
            }

        }

        /// <summary>
        /// Block size for files over 800 MiB.
        /// </summary>
        private void sliderHuge_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                this.txtblHuge.Text = sliderHuge.Value.ToString();
            }
            catch
            {
            }

        }

    }
}
