/*
 * Runs one of two long jobs, shows their progress, and then navigates to a MessagePage. On load,
 * the option string picks the localized texts and the job. "Option1" checks and formats the USB
 * drive, then runs CallDLL.RunRecovery on a background thread while a one-second DispatcherTimer
 * polls CallDLL for stage and percentage. "Option2" uses a BackgroundWorker to copy C:\eSupport to
 * the drive, and the bar counts bytes. The host MainWindow's close button is disabled while work
 * runs and re-enabled by FinishUpdate, while failures show a DialogBox and end the app when it
 * returns true.
 */
using BradeRo.MessageFolder;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Threading;
using System.ComponentModel;

namespace BradeRo.ProcessingFolder
{
    /// <summary>
    /// ProcessingPage.xaml 的互動邏輯
    /// </summary>
    public partial class ProcessingPage : Page
    {
        /// <summary>
        /// Supplies every localized string read by key below, and is merged into the page resources
        /// on load.
        /// </summary>
        ResourceDictionary dict;
        /// <summary>
        /// Carries the target drive: its index is checked and formatted in the recovery path, and
        /// its name prefixes the copy destination.
        /// </summary>
        DriverData dd;
        string option;

        /// <summary>
        /// Created only by RunBackupFactory or TestRun, so it stays null in the copy path;
        /// FinishUpdate and TestEnd check for null before stopping it.
        /// </summary>
        DispatcherTimer TimerClock;
        /// <summary>
        /// Holds '-' until USBManagement.FormatUSB assigns it through its out parameter, and
        /// Recovery later passes it to RunRecovery as a string.
        /// </summary>
        char EmptyDrive = '-';
        /// <summary>
        /// Running total of bytes from reports that carry a user state in the copy path;
        /// ProgressChanged adds the current plain report to it for display.
        /// </summary>
        int CopiedBytes = 0;

        /// <summary>
        /// The constructor only stores its arguments; texts are set and the job starts when the
        /// page loads.
        /// </summary>
        public ProcessingPage(ResourceDictionary dict , DriverData dd , string option)
        {
            InitializeComponent();
            this.dict = dict;
            this.dd = dd;
            this.option = option;
        }

        private void Page_Loaded_1(object sender, RoutedEventArgs e)
        {
            // The cast assumes the page is hosted in a MainWindow; the close button stays disabled
            // until FinishUpdate or TestEnd re-enables it.
            MainWindow window = (MainWindow)(Window.GetWindow(this));
            window.CloseButton.IsEnabled = false;
            // For any other option value, the texts keep their defaults and no job starts, but the
            // dictionary is still merged below.
            switch (option)
            {
                case "Option1":
                    WProcessingTitle.Text = dict["CreatingImageProcessingTitle"].ToString();
                    ProcessingTitle.Text = dict["CreatingImageProcessingTitle"].ToString();
                    WProcessingSubTitle.Text = dict["CreatingImageProcessingSubTitle"].ToString();
                    ProcessingSubTitle.Text = dict["CreatingImageProcessingSubTitle"].ToString();
                    WProcessingMessage.Text = dict["CreatingImageProcessingStage1"].ToString();
                    ProcessingMessage.Text = dict["CreatingImageProcessingStage1"].ToString();
                    WProcessingNote.Text = dict["CreatingImageProcessingNote"].ToString();
                    ProcessingNote.Text = dict["CreatingImageProcessingNote"].ToString();
                    RunBackupFactory();
                    break;
                case "Option2":
                    WProcessingTitle.Text = dict["BackupProcessingTitle"].ToString();
                    ProcessingTitle.Text = dict["BackupProcessingTitle"].ToString();
                    WProcessingSubTitle.Text = dict["BackupProcessingSubTitle"].ToString();
                    ProcessingSubTitle.Text = dict["BackupProcessingSubTitle"].ToString();
                    WProcessingMessage.Text = dict["BackupProcessingStage1"].ToString();
                    ProcessingMessage.Text = dict["BackupProcessingStage1"].ToString();
                    WProcessingNote.Text = dict["BackupProcessingNote"].ToString();
                    ProcessingNote.Text = dict["BackupProcessingNote"].ToString();
                    RunBackupDriverAndAPP();
                    break;
            }
            this.Resources.MergedDictionaries.Add(dict);
        }

        /// <summary>
        /// The value goes 30, 60, 90, then 120, which the bar coerces to its Maximum, so the
        /// equality check passes at the fourth tick only when Maximum is 100.
        /// </summary>
        private void TestRun()
        {
            TimerClock = new DispatcherTimer();
            TimerClock.Interval = new TimeSpan(0, 0, 1);
            TimerClock.Tick += delegate 
            {
                OwnProcessingBar.Value += 30;
                if (OwnProcessingBar.Value == 100)
                {
                    FinishUpdate();
                }
            };
            TimerClock.Start();
        }

        /// <summary>
        /// The timer is built but not started here; Recovery starts it once formatting reports
        /// completion through FormatUSBFinish.
        /// </summary>
        private void RunBackupFactory()
        {
            TimerClock = new DispatcherTimer();
            TimerClock.Interval = new TimeSpan(0, 0, 1);
            TimerClock.Tick += TimerClock_Tick;

            //USB執行格式化
            if (USBManagement.CheckUSBInfo((int)dd.index))
            {
                try
                {
                    // FormatUSBFinish is the completion callback that leads on to Recovery, and
                    // EmptyDrive is filled here for that later step.
                    USBManagement.FormatUSB(dd, FormatUSBFinish, out EmptyDrive);
                }
                catch
                {
                    // diskpart could not be started or read, so no recovery drive can follow.
                    RecoveryErrorExit();
                }
            }
            else
            {
                // If the drive check fails, the error dialog is shown, and the app shuts down only
                // when the dialog returns true; otherwise the page stays with its close button
                // disabled.
                DialogBox dbox = new DialogBox(dict["CreatingImageErrorTitle"].ToString(), dict["CreatingImageErrorMessage"].ToString(), dict, false);
                bool? result = dbox.ShowDialog();
                if (result == true)
                {
                    App.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Same steps as FinishUpdate, except the bar is set to 100 rather than to its Maximum.
        /// </summary>
        private void TestEnd(object sender, EventArgs e)
        {
            OwnProcessingBar.Value = 100;
            MainWindow window = (MainWindow)(Window.GetWindow(this));
            window.CloseButton.IsEnabled = true;
            if (TimerClock != null) TimerClock.Stop();

            MessagePage mp = new MessagePage(dict, option);
            this.NavigationService.Navigate(mp);
        }

        /// <summary>
        /// The timer starts first so the tick handler polls CallDLL progress while RunRecovery
        /// blocks the worker thread. A non-negative CloseLetter result counts as success, and every
        /// UI step from the thread goes through Dispatcher.Invoke.
        /// </summary>
        private void Recovery()
        {
            TimerClock.Start();
            Thread backendThread = null;
            backendThread = new Thread(delegate()
            {
                //啟用CurrentDiskLetter
                if (CallDLL.CloseLetter() >= 0)
                {
                    // A result of false closes the letter again and shows the error dialog, as does
                    // a negative result from either CloseLetter.
                    if (!CallDLL.RunRecovery(EmptyDrive.ToString()))
                    {
                        if (CallDLL.CloseLetter() >= 0)
                        {
                            if (!this.Dispatcher.CheckAccess())
                            {
                                // Invoke is synchronous, so the worker thread waits here until the
                                // modal error dialog is closed.
                                this.Dispatcher.Invoke(
                                    DispatcherPriority.Normal,
                                    (Action)delegate()
                                    {
                                        RecoveryErrorExit();
                                    }
                                );
                            }
                            else
                            {
                                RecoveryErrorExit();                                
                            }
                            // After the error dialog returns, the worker thread ends itself here.
                            backendThread.Abort();
                        }
                            
                        else
                        {
                            //啟用CurrentDiskLetter Error~
                            this.Dispatcher.Invoke((Action)RecoveryErrorExit);
                        }
                    }
                    else
                    {
                        // On success, the value RecoveryDone = 1 is written under this subkey
                        // before the page moves on.
                        ModifyRegistry Mod = new ModifyRegistry()
                        {
                            SubKey = "Software\\BRIVERIA\\BRIVERIA Backtracker"
                        };

                        Mod.Write(@"RecoveryDone", 1);

                        if (!this.Dispatcher.CheckAccess())
                        {
                            this.Dispatcher.Invoke(
                                DispatcherPriority.Normal,
                                (Action)delegate()
                                {
                                    FinishUpdate();
                                }
                            );
                        }
                        else
                        {
                            FinishUpdate();
                        }
                    }
                }
                else
                { 
                    //連不上Shreddisk
                    //啟用CurrentDiskLetter失敗
                    this.Dispatcher.Invoke((Action)RecoveryErrorExit);
                }
            });
            backendThread.Start();
        }

        /// <summary>
        /// The FormatUSB completion callback; it simply begins the recovery stage.
        /// </summary>
        private void FormatUSBFinish(object sender, EventArgs e)
        {
            Recovery();
        }

        /// <summary>
        /// Stops the progress polling first, then shows the shared error dialog. It touches UI
        /// elements, so the worker thread reaches it through the Dispatcher.
        /// </summary>
        private void RecoveryErrorExit()
        {
            TimerClock.Stop();
            DialogBox dbox = new DialogBox(dict["CreatingImageErrorTitle"].ToString(), dict["CreatingImageErrorMessage"].ToString(), dict, false);
            bool? result = dbox.ShowDialog();
            if (result == true)
            {
                App.Current.Shutdown();
            }
        }

        private void TimerClock_Tick(object sender, EventArgs e)
        {
            // If either CallDLL call throws, its value stays 0, so stage 0 falls to the default
            // case and leaves the bar unchanged.
            int percentage = 0;
            int stage = 0;
            try { percentage = CallDLL.GetPercentage(); }
            catch 
            { 
            }
            try { stage = CallDLL.GetStage(); }
            catch 
            { 
            }
            // Maps the five stages onto one 0–100 bar: stage 1 covers 0–5, stage 2 covers 5–15,
            // stage 3 covers 15–20, stage 4 covers 20–25 and stage 5 covers 25–100. For example,
            // stage 2 at 40 percent gives 5 + 4 = 9.
            switch (stage)
            {
                case 1:
                    OwnProcessingBar.Value = percentage * 0.05;
                    break;
                case 2:
                    OwnProcessingBar.Value = 5+percentage * 0.1;
                    break;
                case 3:
                    OwnProcessingBar.Value = 15+percentage * 0.05;
                    break;
                case 4:
                    OwnProcessingBar.Value = 20+percentage * 0.05;
                    break;
                case 5:
                    OwnProcessingBar.Value = 25+percentage * 0.75;
                    // Only stage 5 changes the message, switching both text blocks to the
                    // second-stage text.
                    ProcessingMessage.Text = dict["CreatingImageProcessingStage2"].ToString();
                    WProcessingMessage.Text = dict["CreatingImageProcessingStage2"].ToString();
                    break;
                default:
                    break;
            }
        }

        private void RunBackupDriverAndAPP()
        {
            // When the fixed source folder is missing, no copy starts and the ATKACPI error dialog
            // is shown instead.
            DirectoryInfo folder = new DirectoryInfo(@"C:\eSupport");
            if (folder.Exists)
            {
                // Maximum becomes the total byte count of the folder tree, so Value is in bytes,
                // not percent.
                OwnProcessingBar.Maximum = DirectorySize(folder, true);
                var workDriver = new BackgroundWorker();
                workDriver.WorkerReportsProgress = true;
                bool isDone = false;
                workDriver.DoWork += delegate
                {
                    // The destination path is dd.name with "eSupport" appended. The first callback
                    // sends a plain report and the second sends one marked by a user state; the
                    // copier's out argument sets the captured isDone, which the completion handler
                    // reads.
                    new CustomFileCopier(@"C:\eSupport", dd.name + "eSupport",
                        delegate(double bytes) { workDriver.ReportProgress((int)bytes); },
                        delegate(double bytes) { workDriver.ReportProgress((int)bytes, true); },
                        out isDone);
                };
                // This handler runs after DoWork returns; success goes to FinishUpdate, and
                // failure shows the backup error dialog.
                workDriver.RunWorkerCompleted += delegate
                {
                    if (isDone)
                    {
                        FinishUpdate();
                    }
                    else
                    {
                        DialogBox dbox = new DialogBox(dict["BackupErrorTitle"].ToString(), dict["BackupErrorMessage"].ToString(), dict, false);
                        bool? result = dbox.ShowDialog();
                        if (result == true)
                        {
                            App.Current.Shutdown();
                        }
                    }
                };
                // A report carrying a user state (the second callback) is added into
                // CopiedBytes. A plain report is shown as counter plus value, so a counter
                // of 5000 and a report of 1200 give 6200. Each value is truncated by the int cast.
                workDriver.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e)
                {
                    if (e.UserState != null)
                    {
                        CopiedBytes += e.ProgressPercentage;
                    }
                    else
                    {
                        OwnProcessingBar.Value = CopiedBytes + e.ProgressPercentage;
                    }
                };
                workDriver.RunWorkerAsync();
            }
            else
            {
                DialogBox dbox = new DialogBox(dict["ATKACPIErrorTitle"] as string, dict["ATKACPIErrorErrorMessage"] as string, dict, false);
                bool? result = dbox.ShowDialog();
                if (result == true)
                {
                    App.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Adds up file lengths in bytes, recursing into each subdirectory when includeSubDir is
        /// true. An empty tree gives 0; files of 100 and 50 bytes plus a subfolder holding 25 bytes
        /// give 175.
        /// </summary>
        private static long DirectorySize(DirectoryInfo dInfo, bool includeSubDir)
        {
            long totalSize = dInfo.EnumerateFiles().Sum(file => file.Length);
            if (includeSubDir)
            {
                totalSize += dInfo.EnumerateDirectories().Sum(dir => DirectorySize(dir, true));
            }
            return totalSize;
        }

        /// <summary>
        /// Fills the bar to Maximum so both paths end full, whether it counts percent or bytes,
        /// then re-enables closing, stops any timer and navigates to the result page with the same
        /// dictionary and option.
        /// </summary>
        private void FinishUpdate()
        {
            OwnProcessingBar.Value = OwnProcessingBar.Maximum;
            MainWindow window = (MainWindow)(Window.GetWindow(this));
            window.CloseButton.IsEnabled = true;
            if (TimerClock != null) TimerClock.Stop();

            MessagePage mp = new MessagePage(dict, option);
            this.NavigationService.Navigate(mp);
        }
    }
}
