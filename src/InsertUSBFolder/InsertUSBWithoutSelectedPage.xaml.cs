/*
 * Shows an animated USB plug picture that changes every two seconds while the page is loaded. Next
 * opens a DialogBox built from the RecoverTitle and RecoverMessage strings and returns to the
 * previous page unless that dialog returns true. Previous simply goes back when it can.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace BradeRo.InsertUSBFolder
{
    /// <summary>
    /// InsertUSBWithoutSelectedPage.xaml 的互動邏輯
    /// </summary>
    public partial class InsertUSBWithoutSelectedPage : Page
    {
        private ResourceDictionary dict;

        /// <summary>
        /// Index of the next image to show. Starting at 1 makes the cycle 02, 03, 01, 02 and so on,
        /// with the first change two seconds after load. Any value outside 0 to 2 makes every tick
        /// do nothing.
        /// </summary>
        internal int imageTag = 1;
        private string option;

        public InsertUSBWithoutSelectedPage(ResourceDictionary dict, string option)
        {
            InitializeComponent();

            //Use settings value
            this.dict = dict;

            this.option = option;
        }

        private void PreviousButton_Click(object sender, RoutedEventArgs e)
        {
            if (NavigationService.CanGoBack == true)
                NavigationService.GoBack();
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            DialogBox dialog = new DialogBox(dict["RecoverTitle"] as string, dict["RecoverMessage"] as string, dict, true);
            bool? bResult = dialog.ShowDialog();

            // A true result keeps the user on this page, and any other result goes back.
            if (bResult == true)
                return;

            if (NavigationService.CanGoBack == true)
                NavigationService.GoBack();
        }

        private void Page_Loaded_1(object sender, RoutedEventArgs e)
        {
            //Use settings value
            Resources.MergedDictionaries.Add(dict);

            //Start plug animation
            System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimer.Interval = new TimeSpan(0, 0, 2);
            dispatcherTimer.Tick += delegate
            {
                switch (imageTag)
                {
                    default:
                        break;
                    case 0:
                        animationImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Image_USB_01.png"));
                        imageTag = imageTag + 1;
                        break;
                    case 1:
                        animationImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Image_USB_02.png"));
                        imageTag = imageTag + 1;
                        break;
                    case 2:
                        animationImage.Source = new BitmapImage(new Uri("pack://application:,,,/Images/Image_USB_03.png"));
                        imageTag = 0;
                        break;
                }

            };
            dispatcherTimer.Start();
            // Loaded runs again when the page is shown again, and starts a fresh timer.
            Unloaded += delegate { dispatcherTimer.Stop(); };
        }
    }
}
