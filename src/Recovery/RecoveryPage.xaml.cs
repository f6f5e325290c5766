/*
 * Offers recovery choices: going back, starting Windows' systemreset.exe as a plain refresh or
 * with a factory-reset argument, and moving on to a USB page. Both launch handlers turn off WOW64
 * file system redirection on the UI thread first. In a 32-bit process on 64-bit Windows, that lets
 * the System32 path reach the real folder rather than SysWOW64. Each handler restores redirection
 * in its finally block. The resource dictionary given to the constructor is merged into this page
 * and passed on to the USB page.
 */
#region using

using BradeRo.InsertUSBFolder;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Input;

#endregion

namespace BradeRo.Recovery
{
    /// <summary>
    /// RecoveryPage.xaml 的互動邏輯
    /// </summary>
    public partial class RecoveryPage : Page
    {
        /// <summary>
        /// Kept after construction so that Recovery_Click can hand the same resources to the next
        /// page.
        /// </summary>
        private ResourceDictionary dict;

        [DllImport("Kernel32.Dll", EntryPoint = "Wow64EnableWow64FsRedirection")]
        //enables or disables WOW64 file system redirection for the calling thread
        public static extern bool EnableWow64FSRedirection(bool enable);

        public RecoveryPage(ResourceDictionary dict)
        {
          
            InitializeComponent();
            this.dict = dict;

            // The merge runs after InitializeComponent, so only lookups made later, such as
            // DynamicResource references, find keys that exist only in dict.
            this.Resources.MergedDictionaries.Add(dict);
        }

        private void RecoveryBack_Click(object sender, MouseButtonEventArgs e)
        {
            // GoBack throws when the journal has no back entry, so the guard turns a click with no
            // history into a no-op.
            if (NavigationService.CanGoBack)
                NavigationService.GoBack();
        }

        private void Refresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The call returns false when redirection cannot be disabled, and then the else
                // branch runs.
                if (EnableWow64FSRedirection(false))
                {
                    using (Process process = new Process())
                    {
                        process.StartInfo.FileName = @"C:\Windows\System32\systemreset.exe";
                        process.StartInfo.CreateNoWindow = true;
                        // With shell execute off, the file is started directly, and CreateNoWindow
                        // is honoured only in this mode.
                        process.StartInfo.UseShellExecute = false;
                        // Start returns without waiting, and disposing the Process object
                        // afterwards releases only the handle; the reset program keeps running.
                        process.Start();
                    }
                }

                else
                {
                    // The launch is still attempted here with redirection unchanged, so the path
                    // resolves as the process's current redirection state dictates.
                    Console.WriteLine("Failure Disabling WOW64 File System Redirection");
                    using (Process process = new Process())
                    {
                        process.StartInfo.FileName = @"C:\Windows\System32\systemreset.exe";
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from Start, ends here and is shown to the user, and
                // the page stays as it was.
                Console.WriteLine("Failure Setting WOW64 File System Redirection.");
                Console.WriteLine(ex.Message);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Redirection is per thread, and this is the UI thread: turn it back on.
                EnableWow64FSRedirection(true);
            }
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (EnableWow64FSRedirection(false))
                {
                    using (Process process = new Process())
                    {
                        process.StartInfo.FileName = @"C:\Windows\System32\systemreset.exe";
                        // This argument is the only difference from the Refresh_Click launch.
                        process.StartInfo.Arguments = "-factoryreset";
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                    }
                }

                else
                {
                    Console.WriteLine("Failure Disabling WOW64 File System Redirection");
                    using (Process process = new Process())
                    {
                        process.StartInfo.FileName = @"C:\Windows\System32\systemreset.exe";
                        process.StartInfo.Arguments = "-factoryreset";
                        process.StartInfo.CreateNoWindow = true;
                        process.StartInfo.UseShellExecute = false;
                        process.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Failure Setting WOW64 File System Redirection.");
                Console.WriteLine(ex.Message);
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // This runs whether or not disabling succeeded and even when Start threw.
                EnableWow64FSRedirection(true);
            }
        }

        private void Recovery_Click(object sender, RoutedEventArgs e)
        {
            // The page receives the dictionary this page merged, along with the literal
            // "Recovery".
            InsertUSBWithoutSelectedPage page = new InsertUSBWithoutSelectedPage(dict, "Recovery");
            NavigationService.Navigate(page);

        }
    }
}
