/*
 * Shows a confirmation step for one of three flows chosen by option. Option1 and Option2 fill the
 * texts and lead on to ProcessingPage. DeletePartition first runs the native pre-check and a
 * registry check on initialization, then on Next deletes the restore data through the native
 * library. During deletion the main window is disabled, a timer advances a progress bar, and
 * DeleteRestore runs on a BackgroundWorker whose completion either fills the bar and moves to
 * MessagePage or shuts the application down. The static bIsEnable flag gates Previous, Next and
 * the link alike.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Threading;
using BradeRo.ProcessingFolder;
using BradeRo.MessageFolder;
using BradeRo.InsertUSBFolder;
using System.ComponentModel;
using System.Windows.Threading;

namespace BradeRo.ConfirmFolder
{
    /// <summary>
    /// ConfirmPage.xaml 的互動邏輯
    /// </summary>
    public partial class ConfirmPage : Page
    {
        /// <summary>
        /// Static, so one flag is shared by every ConfirmPage. The DeletePartition path and
        /// InsertUSBPage's Next set it true, and the link click clears it. While it is false,
        /// Previous, Next and the link do nothing on any instance.
        /// </summary>
        public static bool bIsEnable { get; set; }

        /// <summary>
        /// Merged into this page's resources on load and passed on to every page and dialog this
        /// page opens.
        /// </summary>
        private ResourceDictionary dict;  //Use settings value
        /// <summary>
        /// Only handed on to ProcessingPage, and null when the two-argument constructor is used.
        /// </summary>
        private DriverData dd;            //Restore need use
        private string option;
        /// <summary>
        /// Created by DelRestore and stopped only in FinishUpdate, because on the failure path the
        /// application shuts down instead.
        /// </summary>
        private DispatcherTimer TimerClock;

        /// <summary>
        /// The fields are assigned before InitializeComponent, so handlers raised while the markup
        /// loads can already read dict and option.
        /// </summary>
        public ConfirmPage(ResourceDictionary dict, DriverData dd, string option)
        {
            //Use settings value
            this.dict = dict;

            //Restore need use
            this.dd = dd;
            this.option = option;
            InitializeComponent();
        }

        public ConfirmPage(ResourceDictionary dict, string option)
        {
            this.dict = dict;
            this.option = option;
            InitializeComponent();
        }

        /// <summary>
        /// Runs checks only for DeletePartition. A failed native pre-check, or a RecoveryDone
        /// registry value that is missing or not equal to the integer 1, opens a DialogBox. The
        /// application shuts down only when that dialog returns true; otherwise the page stays,
        /// with bIsEnable already set.
        /// </summary>
        private void Page_Initialized_1(object sender, EventArgs e)
        {
            if(option.Equals("DeletePartition"))
            {
                bIsEnable = true;

                var precheck = CallDLL.CallPreCheck();

                if (!precheck)
                {
                    DialogBox dialog = new DialogBox(" ", dict["PreCheckErrorMessage"].ToString(), dict, false);
                    bool? bResult = dialog.ShowDialog();

                    if (bResult == true)
                        Application.Current.Shutdown();
                }
                else
                {
                    ModifyRegistry Mod = new ModifyRegistry();
                    Mod.SubKey = "Software\\BRIVERIA\\BRIVERIA Backtracker";
                    var RecoveryDone = Mod.Read("RecoveryDone");

                    if (RecoveryDone == null || RecoveryDone.Equals(1) == false)
                    {
                        DialogBox dialog = new DialogBox(" ", dict["DeletePartitionErrorMessage"].ToString(), dict, false);
                        bool? bResult = dialog.ShowDialog();

                        if (bResult == true)
                            Application.Current.Shutdown();
                    }

                }
            }
        }

        /// <summary>
        /// Each option fills the plain and W-prefixed text blocks with the same strings. Only
        /// Option1 sets the blue step text, and only the two Option cases show the link panel.
        /// DeletePartition leaves ConfirmMessage unset and draws step 2 in bold red, while its W
        /// copy is only bold. An unknown option sets no text.
        /// </summary>
        private void Page_Loaded_1(object sender, RoutedEventArgs e)
        {
            switch (option)
            {
                case "Option1":
                    ConfirmTitle.Text = dict["CreatingImageConfirmTitle"].ToString();
                    ConfirmMessage.Text = dict["CreatingImageConfirmMessage"].ToString();
                    ConfirmMessage1.Text = dict["CreatingImageConfirmMessageStep1"].ToString();
                    ConfirmMessage1Blue.Text = dict["CreatingImageConfirmMessageStep1Blue"].ToString();
                    ConfirmMessage2.Text = dict["CreatingImageConfirmMessageStep2"].ToString();

                    WConfirmTitle.Text = dict["CreatingImageConfirmTitle"].ToString();
                    WConfirmMessage.Text = dict["CreatingImageConfirmMessage"].ToString();
                    WConfirmMessage1.Text = dict["CreatingImageConfirmMessageStep1"].ToString();
                    WConfirmMessage1Blue.Text = dict["CreatingImageConfirmMessageStep1Blue"].ToString();
                    WConfirmMessage2.Text = dict["CreatingImageConfirmMessageStep2"].ToString();

                    ConfirmLinkStackPanel.Visibility = Visibility.Visible;
                    break;

                case "Option2":
                    ConfirmTitle.Text = dict["BackupConfirmTitle"].ToString();
                    ConfirmMessage.Text = dict["BackupConfirmMessage"].ToString();
                    ConfirmMessage1.Text = dict["BackupConfirmMessageStep1"].ToString();
                    ConfirmMessage2.Text = dict["BackupConfirmMessageStep2"].ToString();

                    WConfirmTitle.Text = dict["BackupConfirmTitle"].ToString();
                    WConfirmMessage.Text = dict["BackupConfirmMessage"].ToString();
                    WConfirmMessage1.Text = dict["BackupConfirmMessageStep1"].ToString();
                    WConfirmMessage2.Text = dict["BackupConfirmMessageStep2"].ToString();

                    ConfirmLinkStackPanel.Visibility = Visibility.Visible;
                    break;

                case "DeletePartition":
                    ConfirmTitle.Text = dict["DeletePartitionConfirmTitle"].ToString();
                    ConfirmMessage1.Text = dict["DeletePartitionConfirmMessageStep1"].ToString();
                    ConfirmMessage2.Text = dict["DeletePartitionConfirmMessageStep2"].ToString();
                    ConfirmMessage2.Foreground = new SolidColorBrush(Colors.Red);

                    WConfirmTitle.Text = dict["DeletePartitionConfirmTitle"].ToString();
                    WConfirmMessage1.Text = dict["DeletePartitionConfirmMessageStep1"].ToString();
                    WConfirmMessage2.Text = dict["DeletePartitionConfirmMessageStep2"].ToString();

                    ConfirmMessage2.FontWeight = FontWeights.Bold;
                    WConfirmMessage2.FontWeight = FontWeights.Bold;
                    break;
            }

            //Use settings value
            Resources.MergedDictionaries.Add(dict);
        }

        /// <summary>
        /// Going back needs both the shared flag and an entry in the navigation journal.
        /// </summary>
        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            if (bIsEnable == true && NavigationService.CanGoBack == true)
                NavigationService.GoBack();
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (bIsEnable == true)
            {
                // Any other value of option makes Next do nothing.
                switch (option)
                {
                    case "Option1":
                    case "Option2":
                        var NextPage = new ProcessingPage(dict, dd, option);
                        NavigationService.Navigate(NextPage);
                        break;

                    case "DeletePartition":
                        Delete();
                        break;
                }
            }
        }

        private void ConfirmLink_Click(object sender, MouseButtonEventArgs e)
        {
            if (bIsEnable == true)
            {
                // The flag is cleared before navigating, so a second click on this or any other
                // ConfirmPage does nothing until something sets it again. The next page always
                // gets Option1, whatever this page's option is.
                bIsEnable = false;
                var NextPage = new InsertUSBPage(dict, "Option1");
                NavigationService.Navigate(NextPage);
            }
        }

        /// <summary>
        /// The overlay and the disabled window are in place before DelRestore starts the worker, so
        /// the user cannot trigger a second deletion while one runs; FinishUpdate undoes both.
        /// </summary>
        private void Delete()
        {
            //Change cursor
            Mouse.OverrideCursor = Cursors.AppStarting;

            //Open processing dialog
            ProcessingBorder.Visibility = Visibility.Visible;

            //Lock main window
            var mainWindow = Window.GetWindow(this);
            mainWindow.IsEnabled = false;

            DelRestore();
        }

        private void DelRestore()
        {
            var result = 0;

            TimerClock = new DispatcherTimer();
            TimerClock.Interval = new TimeSpan(0, 0, 1);
            TimerClock.Tick += delegate
            {
               // This progress is timed, not reported by the library. Starting from 0, the bar
               // rises by 10 each second, the tenth tick takes 90 to 100, and after that the test
               // fails and the bar stays put until FinishUpdate sets it to Maximum.
               if(OwnProcessingBar.Value <= 90)
                   OwnProcessingBar.Value += 10;
            };
            TimerClock.Start();

            // DeleteRestore runs off the UI thread so the window keeps repainting. result is
            // written there and read in RunWorkerCompleted, which is raised on the UI thread that
            // started the worker.
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.DoWork += delegate
            {
                result = CallDLL.DeleteRestore();
            };

            bw.RunWorkerCompleted += delegate(object sender, RunWorkerCompletedEventArgs e)
            {
                // An exception in the worker or any nonzero result shuts the app down without
                // showing a message.
                if(e.Error == null && result == 0)
                    FinishUpdate();
                else
                    Application.Current.Shutdown();
            };

            // Returns at once, and the rest of the flow continues in RunWorkerCompleted.
            bw.RunWorkerAsync();
        }

        private void FinishUpdate()
        {
            // Jumps the bar to full, however far the timer got.
            OwnProcessingBar.Value = OwnProcessingBar.Maximum;

            //unlock main window
            var mainWindow = Window.GetWindow(this);
            mainWindow.IsEnabled = true;

            //Change cursor
            Mouse.OverrideCursor = null;

            if (TimerClock != null)
            {
                TimerClock.Stop();
            }

            //Go to message page
            var NextPage = new MessagePage(dict, option);
            NavigationService.Navigate(NextPage);
        }
    }
}
