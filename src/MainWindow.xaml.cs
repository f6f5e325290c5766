using System;
using System.Windows;

namespace BradeRo
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            //Use settings value
            ResourceDictionary dict = new ResourceDictionary();
            dict.Source = new Uri("pack://application:,,,/StringResource.xaml");
            MainFrame.Navigate(new OptionsPage(dict));
        }

        /// <summary>
        /// The window has no caption bar, so this is its only close control. ProcessingPage
        /// disables it while a run is in progress.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
