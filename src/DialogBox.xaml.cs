using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;

namespace BradeRo {
    /// <summary>
    /// DialogBox.xaml 的交互逻辑
    /// </summary>
    public partial class DialogBox : Window {
        /// <summary>
        /// Merges the given resource dictionary into the window, shows the title and message, and
        /// with confirmStart shows Cancel and restyles OK as a confirm button.
        /// </summary>
        public DialogBox(string title, string message, ResourceDictionary dict, bool confirmStart) {
            InitializeComponent();

            this.Resources.MergedDictionaries.Add(dict);
            titleBlock.Text = title;
            titleWBlock.Text = title;
            textBlock.Text = message;
            textWBlock.Text = message;

            if (confirmStart) {
                CancelButton.Visibility = Visibility.Visible;
                // This is a dynamic reference, so the template is looked up by key in the window's
                // resources, including the merged dict.
                OKButton.SetResourceReference(Control.TemplateProperty, "Button_BLTemplate");
                // When confirmStart is true, dict must hold ConfirmStart; a missing key yields
                // null and ToString throws.
                OKButton.Content = dict["ConfirmStart"].ToString();
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e) {
            // Setting DialogResult closes a window opened with ShowDialog, which then returns
            // true.
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e) {
            // ShowDialog returns false here.
            DialogResult = false;
        }
    }
}
