using System;
using System.Windows;
using System.Windows.Controls;
using BradeRo.ConfirmFolder;

namespace BradeRo
{
    /// <summary>
    /// Lets the user pick the USB drive for Option1 (recovery image) or Option2 (drivers and apps)
    /// and hands it on to ConfirmPage.
    /// </summary>
    public partial class InsertUSBPage : Page
    {
        private ResourceDictionary dict;
        private string option;
        private DriveDetector driveDetector;

        public InsertUSBPage(ResourceDictionary dict, string option)
        {
            InitializeComponent();

            //Use settings value
            this.dict = dict;

            this.option = option;
        }

        private void Page_Loaded_1(object sender, RoutedEventArgs e)
        {
            //Use settings value
            Resources.MergedDictionaries.Add(dict);

            ListUSB();

            // The list follows the drives that arrive or leave while the page is shown. WMI can't
            // be called inside the device message, so the re-list is queued to run after it.
            driveDetector = new DriveDetector();
            driveDetector.DeviceArrived += delegate { Dispatcher.BeginInvoke((Action)ListUSB); };
            driveDetector.DeviceRemoved += delegate { Dispatcher.BeginInvoke((Action)ListUSB); };
        }

        private void Page_Unloaded_1(object sender, RoutedEventArgs e)
        {
            if (driveDetector != null)
                driveDetector.DestroyHandle();
        }

        private void ListUSB()
        {
            USBListBox.Items.Clear();
            foreach (DriverData dd in USBManagement.GetUSBInfo())
            {
                USBListBox.Items.Add(dd);
            }
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            if (NavigationService.CanGoBack == true)
                NavigationService.GoBack();
        }

        /// <summary>
        /// Does nothing until a drive is selected.
        /// </summary>
        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            DriverData dd = USBListBox.SelectedItem as DriverData;
            if (dd == null)
                return;

            ConfirmPage.bIsEnable = true;
            NavigationService.Navigate(new ConfirmPage(dict, dd, option));
        }
    }
}
